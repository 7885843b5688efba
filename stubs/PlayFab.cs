// A plain stand-in for the PlayFab client, the game's server, not the service: calls answer at once
// through their callbacks, and the signed-in player's statistics are kept in memory for the process.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
	public class PlayFabError
	{
		public string ErrorMessage;
		public string GenerateErrorReport() { return "PlayFab error: " + ErrorMessage; }
	}

	public static class PlayFabClientAPI
	{
		static readonly Dictionary<string, int> statistics = new Dictionary<string, int>();
		static bool loggedIn;

		/// <summary>
		/// Any non-empty token logs in and CreateAccount is ignored here, while PlayFab checks the
		/// token with Facebook and fails for an unknown player when CreateAccount is false.
		/// </summary>
		public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (string.IsNullOrEmpty(request.AccessToken)) { errorCallback(new PlayFabError { ErrorMessage = "no access token" }); return; }
			loggedIn = true;
			resultCallback(new LoginResult());
		}

		public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!loggedIn) { errorCallback(new PlayFabError { ErrorMessage = "not logged in" }); return; }
			GetPlayerStatisticsResult result = new GetPlayerStatisticsResult { Statistics = new List<StatisticValue>() };
			foreach (KeyValuePair<string, int> s in statistics) result.Statistics.Add(new StatisticValue { StatisticName = s.Key, Value = s.Value });
			resultCallback(result);
		}

		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!loggedIn) { errorCallback(new PlayFabError { ErrorMessage = "not logged in" }); return; }
			foreach (StatisticUpdate s in request.Statistics) statistics[s.StatisticName] = s.Value;
			resultCallback(new UpdatePlayerStatisticsResult());
		}
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithFacebookRequest { public string AccessToken; public bool CreateAccount; }
	public class LoginResult { }
	public class GetPlayerStatisticsRequest { }
	public class GetPlayerStatisticsResult { public List<StatisticValue> Statistics; }
	public class StatisticValue { public string StatisticName; public int Value; }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
	public class UpdatePlayerStatisticsResult { }
	public class StatisticUpdate { public string StatisticName; public int Value; }
}
