/*
 * Tests the game rules by loading saved preferences, running command strings, and checking the
 * sled's fields, the stored PlayerPrefs and the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;

/// <summary>
/// The rules and branches that the game rests on, through the same fresh loads and commands.
/// </summary>
public class RuleTests
{

	/// <summary>
	/// Each threshold is tried just below and exactly at its value. For example, 149.9 lights only
	/// fifty, then saves sledColor 1 and superSled 0, and leaves gasTimer at 0.
	/// </summary>
	[Theory]
	[InlineData(49.9f)]
	[InlineData(50f)]
	[InlineData(149.9f)]
	[InlineData(150f)]
	[InlineData(249.9f)]
	[InlineData(250f)]
	public void unlocksStartAtTheirThresholds(float highScore)
	{
		sled s = load(("highScore", highScore));
		Assert.Equal(highScore >= 50f, lit(s.fifty));
		Assert.Equal(highScore >= 150f, lit(s.oneFifty));
		Assert.Equal(highScore >= 250f, lit(s.twoFifty));
		run("sledColorFunc 1", "superSledToggle", "freeGas");
		Assert.Equal(highScore >= 50f ? 1 : 0, PlayerPrefs.GetInt("sledColor"));
		Assert.Equal(highScore >= 250f ? 1 : 0, PlayerPrefs.GetInt("superSled"));
		Assert.Equal(highScore >= 150f ? 300f : 0f, s.gasTimer);
	}

	[Fact]
	public void superSledNeedsItsFlagAndScoreAtLoad()
	{
		// At 249.9 the blue sprite still shows, so the superSled flag alone isn't enough.
		load(("highScore", 249.9f), ("superSled", 1), ("sledColor", 1));
		Assert.Contains("sprite sledAnimationsBlue", run(""));
		load(("highScore", 250f), ("superSled", 1), ("sledColor", 1));
		Assert.Contains("sprite sledAnimationsSuper", run(""));
	}

	[Fact]
	public void fuelIsClampedAtLoadAndCappedForVideo()
	{
		// A negative saved fuel loads as 0, and 1700 plus the video reward stops at 1800.
		Assert.Equal(0f, load(("gasTimer", -5f)).gasTimer);
		load(("gasTimer", 1700f));
		run("gasPlusVideo");
		Assert.Equal(1800f, PlayerPrefs.GetFloat("gasTimer"));
	}

	[Fact]
	public void recordIsSavedOncePerRun()
	{
		load(("highScore", 10f));
		// The record of 60 is saved at the crash, and the later meter of 90 doesn't replace it.
		run("braapOnPress", "step", "set braapMeter 60", "set crashed true", "step", "set braapMeter 90", "step");
		Assert.Equal(60f, PlayerPrefs.GetFloat("highScore"));
		Assert.Equal("60.0", find<Text>("highScoreString").text);
	}

	[Fact]
	public void waterAtSpeedScalesTorqueOnceAndRestoresIt()
	{
		load();
		// Three steps in water still give 50 rather than 25, so the halving of torque applies
		// once.
		run("braapOnPress", "step", "braapButtonFunction", "step 25", "set water true", "step 3");
		sled s = Program.current();
		Assert.False(s.crashed);
		Assert.Equal(50f, s.braapTorque);
		Assert.Equal(0.5f, s.torque);
		// Leaving the water restores torque to 100 and 1.
		run("set water false", "step");
		Assert.Equal(100f, s.braapTorque);
		Assert.Equal(1f, s.torque);
	}
}
