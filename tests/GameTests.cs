/*
 * Drives the game through Program.run, as the example host does, and checks results by finding
 * scene objects by name or reading sled fields. The engine, Input, PlayerPrefs and the PlayFab
 * stub are static, so tests run one at a time. load resets all of these except the PlayFab stub,
 * whose login and statistics carry over from test to test. After a reload, such as braapOnPress or
 * titlePressed, the sled must be fetched again through Program.current.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the player does. Each starts from a fresh load with cleared
/// PlayerPrefs and drives the game through the example's commands; RuleTests shares these helpers.
/// </summary>
public class GameTests
{

	/// <summary>
	/// An int preference goes to SetInt and any other value is unboxed as float, so a double such
	/// as 150.0 would throw. Destroying the manager, which does nothing when none exists, makes
	/// Scene.build create a fresh one, so gameStarted from an earlier test does not carry over.
	/// </summary>
	internal static sled load(params (string key, object value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach ((string key, object value) in prefs)
		{
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetFloat(key, (float)value);
		}
		Input.held.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		UnityEngine.Object.Destroy(GameObject.Find("FacebookAndPlayFabManager"));
		Program.start();
		return Program.current();
	}

	/// <summary>
	/// braapOnPress reloads with gameStarted set, and the one step then unpauses the new sled,
	/// which is returned.
	/// </summary>
	static sled started(params (string key, object value)[] prefs)
	{
		load(prefs);
		run("braapOnPress", "step");
		return Program.current();
	}

	/// <summary>
	/// Sounds and Debug.Log lines from the stubs go to the console, so redirecting it gathers them
	/// with each status line. The finally restores the console even when a command throws.
	/// </summary>
	internal static string run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { foreach (string line in lines) output.WriteLine(Program.run(line)); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	internal static T find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	internal static bool lit(GameObject o) { return o.GetComponent<Image>().color.Equals(new Color(1f, 1f, 1f, 1f)); }

	static Vector2 velocity(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }

	static bool impact(string output) { return output.Contains("sound mirror") || output.Contains("sound snap") || output.Contains("sound gunShot"); }

	[Fact]
	public void loadingTheSceneShowsTheSavedState()
	{
		// Out-of-range values are saved to check they are corrected: gasTimer 5000 loads as
		// maxGasTime 1800, and premiumToggle 5 is saved back as 1.
		sled s = load(("highScore", 150f), ("sledColor", 2), ("gasTimer", 5000f), ("premiumToggle", 5));
		Assert.Same(GameObject.Find("FacebookAndPlayFabManager"), s.fbManager);
		Assert.Equal("150.0", find<Text>("highScoreString").text);
		Assert.True(lit(s.fifty) && lit(s.oneFifty) && !lit(s.twoFifty));
		Assert.Equal(new Color(1f, 0f, 0f, 1f), s.redButton.GetComponent<Image>().color);
		// An empty line only returns the status, whose sprite is the first of the four animation
		// objects still active.
		Assert.Contains("sprite sledAnimationsYellow", run(""));
		Assert.Null(GameObject.Find("sledAnimationsRed"));
		Assert.Null(GameObject.Find("sledAnimationsSuper"));
		Assert.Equal(1800f, s.gasTimer);
		Assert.Equal(1, PlayerPrefs.GetInt("premiumToggle"));
		Assert.Equal(new Color(1f, 1f, 1f, 1f), s.settingsGascanImage.color);
		Assert.Equal(429f, s.pointer.transform.eulerAngles.z);
	}

	[Fact]
	public void braapOnPressStartsTheRunOnTheFirstStep()
	{
		sled title = load();
		run("braapOnPress");
		sled s = Program.current();
		// braapOnPress reloaded the scene, so the title sled is gone and a new one is current.
		Assert.NotSame(title, s);
		Assert.True(find<SampleScene>("FacebookAndPlayFabManager").gameStarted);
		Assert.True(s.paused);
		Assert.Equal(s.settingsTarget.transform.position, s.crashPopup.transform.position);
		Assert.Contains("unPaused", run("step"));
		Assert.False(s.paused);
		Assert.Equal(0, PlayerPrefs.GetInt("braapOnPressed"));
		Assert.True(s.GetComponent<AudioSource>().isPlaying);
		Assert.Null(GameObject.Find("pauseFilter"));
		Assert.DoesNotContain("unPaused", run("unPause", "step"));
	}

	[Fact]
	public void touchButtonsBoostSteerAndCoast()
	{
		sled s = started();
		run("braapButtonFunction", "step 10");
		Assert.Equal("1.0", find<Text>("score").text);
		Assert.Equal(20f, velocity(s).y, 3);
		run("leftButton", "step 5");
		// A steady torque of 100 would turn 0.6 degrees in five steps; it grows while turning.
		Assert.True(s.transform.eulerAngles.z > 0.6f);
		run("steeringfalseFunction", "braapfalseFunction", "step 20");
		Assert.Equal("1.5", find<Text>("score").text);
		Assert.Equal(11f, s.acceleration);

		sled straight = started();
		straight.GetComponent<Rigidbody2D>().velocity = new Vector2(5f, 3f);
		run("step");
		Assert.Equal(0f, velocity(straight).x, 3);
	}

	[Fact]
	public void keysSteerAndBoostOnDesktopOnly()
	{
		load();
		// Set after load, which resets it to LinuxPlayer, and before braapOnPress, so the reloaded
		// sled runs on the desktop platform.
		Application.platform = RuntimePlatform.WindowsPlayer;
		run("braapOnPress", "step", "key Space", "key LeftArrow", "step 10");
		sled s = Program.current();
		Assert.Equal("1.0", find<Text>("score").text);
		Assert.True(s.transform.eulerAngles.z > 0f);

		// started resets the platform to LinuxPlayer, where held keys give no score, so the Text
		// keeps its empty default.
		started();
		run("key Space", "step 10");
		Assert.Equal("", find<Text>("score").text);
	}

	[Fact]
	public void premiumFuelRaisesScoreWhileOn()
	{
		sled s = started(("gasTimer", 100f), ("premiumToggle", 1));
		run("braapButtonFunction", "step 10");
		Assert.Equal("2.0", find<Text>("score").text);
		Assert.Equal(200f, s.braapPower);
		// Premium fuel drops by deltaTime each step: 100 - 10 × 0.02 = 99.8.
		Assert.Equal(100f - 10 * 0.02f, s.gasTimer, 3);
		Assert.Equal(new Color(0.8f, 0.5f, 0f, 1f), s.slotPermium.color);
		run("gasToggle", "step 10");
		Assert.Equal(0, PlayerPrefs.GetInt("premiumToggle"));
		Assert.Equal(new Color(0f, 0f, 0f, 1f), s.gascan1.GetComponent<Image>().color);
		Assert.Equal("3.0", find<Text>("score").text);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), s.slotPermium.color);
	}

	[Fact]
	public void needleFollowsTheSpeed()
	{
		sled s = started();
		run("step 10");
		float speed = velocity(s).magnitude;
		run("step");
		// The speed is taken before the last step, so this holds only if the needle uses the speed
		// at that step's start. For a speed of 10 it gives 429 - 122 × 0.1 × 2 = 404.6.
		Assert.Equal(429f + (307f - 429f) * speed / 100f * 2f, s.pointer.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void slowSledSinksInWater()
	{
		sled s = started();
		string output = run("step 5", "set water true", "step");
		Assert.True(s.crashed);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), find<SpriteRenderer>("sledAnimationsRed").color);
		Assert.Contains("sound bubbles", output);
		Assert.False(impact(output));
	}

	[Fact]
	public void crashEndsTheRun()
	{
		sled s = started();
		// Setting braapMeter and crashed by reflection stages a crash with a score of 160 without
		// driving there.
		run("braapButtonFunction", "step 5", "set braapMeter 160", "set crashed true");
		Assert.True(impact(run("step")));
		Assert.Equal(new Vector2(0f, 0f), velocity(s));
		Assert.NotEqual(s.centerParent.transform.position, s.crashPopup.transform.position);
		Assert.Equal("160.0", s.popupScoreString.text);
		Assert.True(lit(s.fifty) && lit(s.gascanButton) && !lit(s.twoFifty));
		Assert.Equal(160f, PlayerPrefs.GetFloat("highScore"));
		Assert.Equal("160.0", find<Text>("highScoreString").text);
		Assert.True(find<CameraFollow>("Camera").crashed);
		Assert.True(s.GetComponent<AudioSource>().volume > 0f);
		// After 20 more steps the fuel is saved and the engine sound is silent, but the popup is
		// still off centre; it arrives within the 40 steps after.
		run("step 20");
		Assert.Equal(120f, PlayerPrefs.GetFloat("gasTimer"));
		Assert.Equal(0f, s.GetComponent<AudioSource>().volume);
		Assert.NotEqual(s.centerParent.transform.position, s.crashPopup.transform.position);
		run("step 40");
		Assert.Equal(s.centerParent.transform.position, s.crashPopup.transform.position);
	}

	[Fact]
	public void videoAndFreeFuelAreGrantedOncePerLoad()
	{
		sled s = load(("highScore", 150f));
		// Together the two grant only one Video of 300, and after a reload one more gives 600.
		run("freeGas", "gasPlusVideo");
		Assert.Equal(300f, s.gasTimer);
		Assert.Equal(300f, PlayerPrefs.GetFloat("gasTimer"));
		run("titlePressed");
		run("gasPlusVideo");
		Assert.Equal(600f, PlayerPrefs.GetFloat("gasTimer"));
	}

	[Fact]
	public void customiseSavesChoicesAndSwapsPanels()
	{
		sled s = load(("highScore", 250f));
		Vector3 customise = s.customise.transform.position;
		run("sledColorFunc 2", "superSledToggle");
		Assert.Equal(2, PlayerPrefs.GetInt("sledColor"));
		Assert.Equal(1, PlayerPrefs.GetInt("superSled"));
		Assert.True(lit(s.superSledButton));
		run("superSledToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("superSled"));
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), s.superSledButton.GetComponent<Image>().color);
		run("customiseMove");
		Assert.Equal(s.centerParent.transform.position, s.customise.transform.position);
		Assert.Equal(customise, s.crashPopup.transform.position);
		run("customiseMoveBack");
		Assert.Equal(customise, s.customise.transform.position);
		Assert.Equal(s.centerParent.transform.position, s.crashPopup.transform.position);
	}

	[Fact]
	public void settingsMuteAndResetTheHighScore()
	{
		sled s = started(("highScore", 80f));
		run("braapMuteFunction 1", "audioMuteFunction 1");
		Assert.True(s.braapMute && s.audioMute);
		Assert.False(impact(run("set crashed true", "step")));
		run("braapMuteFunction 0", "audioMuteFunction 0", "highScoreReset");
		Assert.False(s.braapMute || s.audioMute);
		Assert.Equal(0f, PlayerPrefs.GetFloat("highScore"));
	}

	[Fact]
	public void titleReloadsPaused()
	{
		started();
		run("titlePressed", "step 5");
		sled s = Program.current();
		Assert.False(find<SampleScene>("FacebookAndPlayFabManager").gameStarted);
		Assert.True(s.paused);
		Assert.Equal(new Vector3(0f, 0f, 0f), s.transform.position);
	}

	[Fact]
	public void facebookSignInSendsAndLoadsTheOnlineScore()
	{
		load(("highScore", 20f));
		// The stubs answer at once, so the Facebook login, the PlayFab sign-in and the statistics
		// read all finish inside this command.
		run("fbLogin");
		Assert.True(find<SampleScene>("FacebookAndPlayFabManager").loggedIn);
		Assert.Null(GameObject.Find("facebookPanel"));
		run("braapOnPress", "step", "set braapMeter 153.7", "set crashed true");
		// The statistic is an int, so 153.7 is sent as 153. After the reload, the high score shown
		// is that online 153.0, not the local 153.7.
		Assert.Contains("braapScore sent: 153", run("step"));
		Assert.Equal("153.7", find<Text>("highScoreString").text);
		run("titlePressed");
		Assert.Equal("153.0", find<Text>("highScoreString").text);
		Assert.Null(GameObject.Find("fbLoggedOutTab"));
	}

	[Fact]
	public void startingObjectsAreScattered()
	{
		load();
		Vector3 p = GameObject.Find("tree").transform.position;
		Assert.InRange(p.x, -10f, 10f);
		Assert.InRange(p.y, 15f, 24f);
		// GameObject.Find returns the tree first placed at (0, 20), since the template is
		// inactive; its startingObject moved it within these ranges.
		Assert.NotEqual(new Vector3(0f, 20f, 0f), p);
	}

	[Fact]
	public void trackIsPushedWhileDIsHeld()
	{
		load();
		GameObject track = GameObject.Find("track");
		run("key D", "step 2");
		// Each push adds 0.2, one push per step with mass 1 and deltaTime 0.02. Two held steps
		// give only one push, because the first FixedUpdate runs before Update sees the key.
		Assert.Equal(0.2f, velocity(track.transform).x, 3);
		// Update reads the key after FixedUpdate, so one more push follows the release.
		run("keyup D", "step 3");
		// One push while held and one after release give 0.2 + 0.2 = 0.4; the last two steps add
		// nothing.
		Assert.Equal(0.4f, velocity(track.transform).x, 3);
	}

	[Fact]
	public void cameraAndTerrainWaitForTheRun()
	{
		sled s = load();
		run("step 5");
		Assert.Null(GameObject.Find("tree(Clone)"));
		run("braapOnPress", "step 30");
		s = Program.current();
		Transform camera = GameObject.Find("Camera").transform;
		Assert.Equal(new Vector3(s.transform.position.x, s.transform.position.y, -10f), camera.position);
		// The first row is made about one spacing of 10 ahead of the start, then scattered like
		// the tree placed at 20, which lands between 15 and 24.
		Assert.InRange(GameObject.Find("tree(Clone)").transform.position.y, 5f, 14f);
		run("set crashed true", "step");
		s.transform.position = new Vector3(50f, 50f, 0f);
		run("step");
		// A crashed camera stops following, so moving the sled leaves the camera where it was.
		Assert.NotEqual(50f, camera.position.x);
	}
}
