using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;

public class SampleScene : MonoBehaviour
{

	public bool gameStarted;
	public bool loggedIn;
	public float userScore;


	public void setup()
	{
		// This object outlives scene loads, and Facebook is set up only once.
		DontDestroyOnLoad(gameObject);
		if (!FB.IsInitialized)
		{
			FB.Init();
		}
	}

	/// <summary>
	/// Reloading the scene lets the next sled start the run (1) or wait at the title (0).
	/// </summary>
	public void setGameStarted(int value)
	{
		gameStarted = value == 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void FacebookLogin()
	{
		FB.LogInWithReadPermissions(new List<string> { "public_profile" }, facebookLoginResult);
	}

	void facebookLoginResult(ILoginResult result)
	{
		if (result.AccessToken == null)
		{
			Debug.Log("Facebook login failed: " + result.Error);
			return;
		}
		PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest { AccessToken = result.AccessToken.TokenString, CreateAccount = true }, playFabLoginResult, GetComponent<FacebookAndPlayFabManager>().playFabError);
	}

	void playFabLoginResult(LoginResult result)
	{
		loggedIn = true;
		hideLoggedOutPanel();
		GetComponent<FacebookAndPlayFabManager>().GetStatistics();
	}

	public void hideLoggedOutPanel()
	{
		// The panel belongs to the current scene, so it is found by name each time.
		GameObject panel = GameObject.Find("facebookPanel");
		if (panel)
		{
			panel.SetActive(false);
		}
	}
}
