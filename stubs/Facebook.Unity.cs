// A plain stand-in for the Facebook SDK's sign-in, not the service: a login answers at once with a
// signed-in local player and an access token.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result);

	public class AccessToken
	{
		public string TokenString;
	}

	public interface ILoginResult
	{
		string Error { get; }
		AccessToken AccessToken { get; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init() { IsInitialized = true; }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			callback(new LoginResult { AccessToken = new AccessToken { TokenString = "local-player:" + string.Join(",", permissions) } });
		}

		class LoginResult : ILoginResult
		{
			public string Error { get; set; }
			public AccessToken AccessToken { get; set; }
		}
	}
}
