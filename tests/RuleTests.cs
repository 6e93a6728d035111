/*
 * xUnit tests that drive game scenes through GameTest helpers and script commands passed to Run
 * ("move", "click", "press", "wait", "load", "key"), then check UI objects, PlayerPrefs grades and
 * GameData flags. Each test seeds state (PlayerPrefs keys, GameData.gameTime, the platform for
 * Host.Start) before running its script, so the seeding has to come first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Theory]
	[InlineData(150, -1, 3, 3)]
	[InlineData(80, -1, 2, 2)]
	[InlineData(40, -1, 1, 1)]
	[InlineData(10, -1, 0, 0)]
	[InlineData(40, 2, 1, 2)]
	public void StarsFollowTheTimeLeftAndOnlyABetterGradeIsSaved(float timeLeft, int saved, int stars, int grade)
	{
		// A negative value leaves Level1 unset; the (40, 2) case stores 2 so a one-star finish
		// must not overwrite it.
		if (saved >= 0) PlayerPrefs.SetInt("Level1", saved);
		Level();
		Board();
		Alight();
		GameData.gameTime = timeLeft;
		WaitFor(() => GameData.isWin);
		// A star counts as shown once its x scale passes 0.99.
		Run("wait 3.5");
		int shown = 0;
		foreach (string star in new[] { "WinStar1", "WinStar2", "WinStar3" })
			if (Host.Find(star).transform.localScale.x > 0.99f) shown++;
		Assert.Equal(stars, shown);
		Assert.Equal(grade, PlayerPrefs.GetInt("Level1", -1));
	}

	[Theory]
	[InlineData(-1, -1, true)]
	[InlineData(0, -1, true)]
	[InlineData(1, -1, false)]
	[InlineData(-1, 0, false)]
	public void ALevelIsLockedUntilTheOneBeforeHasAStar(int before, int own, bool locked)
	{
		// -1 leaves the key unset; per the data, Level2 opens only when Level1 has a grade above 0
		// or Level2 already holds its own grade.
		if (before >= 0) PlayerPrefs.SetInt("Level1", before);
		if (own >= 0) PlayerPrefs.SetInt("Level2", own);
		Host.Start(null);
		Run("click Start", "wait 0.1");
		// A lock shows at scale 1 and hides at 0.
		Assert.Equal(locked ? 1 : 0, Host.Find("Lock_2").transform.localScale.x);
		Assert.Equal(!locked, Get<tk2dTextMesh>("Number_2").renderer.enabled);
		Run("click Button_2", "wait 2.1");
		Assert.Equal(locked ? "ChooseLevel" : "LoadScene", Scene);
	}

	[Theory]
	[InlineData(15, true)]
	[InlineData(345, true)]
	[InlineData(25, false)]
	[InlineData(335, false)]
	public void TheBusMustParkWithin20DegreesOfTheStop(float heading, bool door)
	{
		Level();
		// The last argument is the heading in degrees: 15 and 345 are within 20 of 0 on either
		// side, while 25 and 335 are not.
		Run("move Car 0 0 60 " + heading, "wait 1.2");
		Assert.Equal(door, Get<tk2dUIToggleButton>("Door").enabled);
		Assert.Equal(door, Get<FlashControl>("DoorOn").inflash);
	}

	[Fact]
	public void TheDoorWorksOnlyAtTheRightStopAndLeavingWithdrawsIt()
	{
		Level();
		// At z 160 the door stays on but disabled.
		Run("click Door", "move Car 0 0 160 0", "wait 1.2");
		Assert.True(Get<tk2dUIToggleButton>("Door").IsOn);
		Assert.False(Get<tk2dUIToggleButton>("Door").enabled);
		// Leaving the stop at z 60 for z 40 must withdraw the door and stop its flash within one
		// short wait.
		Run("move Car 0 0 60 0", "wait 1.2", "move Car 0 0 40 0", "wait 0.02");
		Assert.False(Get<tk2dUIToggleButton>("Door").enabled);
		Assert.False(Get<FlashControl>("DoorOn").inflash);
		Board();
		// The door is still on from the first click, so the gas must give no motor torque.
		Run("press Gas", "wait 0.02");
		Assert.Equal(0, Car.GetInstance().wfl.motorTorque);
		Run("click Door", "move Car 0 0 40 0", "wait 0.02", "move Car 0 0 60 0", "wait 1.2");
		Assert.False(Get<tk2dUIToggleButton>("Door").enabled);
	}

	[Theory]
	[InlineData(1, "03:19")]
	[InlineData(5, "03:19")]
	[InlineData(6, "04:09")]
	[InlineData(20, "05:49")]
	public void TheTimeLimitGrowsEveryFiveLevels(int level, string shown)
	{
		// The data fits 199 s plus 50 s per full five levels past the first: level 20 has (20-1)/5
		// = 3 steps, so 349 s shows as 05:49.
		Level(level);
		Assert.Equal(shown, Get<tk2dTextMesh>("Time").text);
	}

	[Fact]
	public void TheTimerShowsMinutesAndSecondsAndEndsTheLevelAtZero()
	{
		Level();
		// 135.5 s shows as 02:15 because the fraction is dropped.
		GameData.gameTime = 135.5f;
		Run("wait 0.02");
		Assert.Equal("02:15", Get<tk2dTextMesh>("Time").text);
		GameData.gameTime = 0.01f;
		Run("wait 0.02");
		Assert.Equal("00:00", Get<tk2dTextMesh>("Time").text);
		Assert.True(GameData.isGameOver);
		Assert.Equal(GameData.gameOverMsg[3], Get<tk2dTextMesh>("OverTip").text);
	}

	[Theory]
	[InlineData("Pedestrian", "You just bumped\ninto a passer-by.", "sound Pedestrian")]
	[InlineData("Passager1", "You just bumped\ninto a passer-by.", "sound Passager1Groan")]
	[InlineData("Fall", "Bus crash.", "")]
	public void EachEndOfTheLevelGivesItsReason(string what, string reason, string sound)
	{
		Level();
		// Clearing it lets the Fall case prove that no reason is written.
		Get<tk2dTextMesh>("OverTip").text = "";
		Vector3 at = what == "Fall" ? new Vector3(0, -2, 0) : Host.Find(what).transform.position;
		Run($"move Car {at.x} {at.y} {at.z} 0", "wait 0.02");
		Assert.True(GameData.isGameOver);
		Assert.Equal(what == "Fall" ? "" : reason, Get<tk2dTextMesh>("OverTip").text);
		// An empty string is always contained, so the Fall case asserts no sound.
		Assert.Contains(sound, Printed());
	}

	[Fact]
	public void NextAfterTheLastLevelGoesToTheChooseScreenOnly()
	{
		Level(20);
		Board();
		Alight();
		WaitFor(() => GameData.isWin);
		Run("wait 4", "click Next", "wait 0.02");
		Assert.Equal("ChooseLevel", Scene);
		Run("wait 2");
		Assert.Equal("ChooseLevel", Scene);
		Assert.True(GameObject.Find("Loading") == null);
	}

	[Fact]
	public void PassengersTakeEitherPathAtRandom()
	{
		Host.Start(null);
		var seen = new HashSet<string>();
		// Stops early once both pairings have appeared.
		for (int i = 0; i < 30 && seen.Count < 2; i++)
		{
			Run("load Level1", "wait 0.02");
			// The key joins the boarding path name with the leaving path name minus its first ten
			// characters; the expected set pairs path 1 with 1 and path 2 with 2.
			seen.Add(Get<PassagerControl>("Passager1").getOnSpline.name + Get<PassagerControl>("Passager1").getOffSpline.name.Substring(10));
		}
		Assert.Equal(new HashSet<string> { "GetOnPath11", "GetOnPath22" }, seen);
	}

	[Theory]
	[InlineData("Android", true)]
	[InlineData(null, false)]
	public void TheBackKeyQuitsOnlyOnAndroid(string platform, bool quits)
	{
		Host.Start(platform);
		Run("wait 0.02", "key Escape", "wait 0.02");
		Assert.Equal(quits, Engine.quit);
	}
}
