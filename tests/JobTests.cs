using System;
using UnityEngine;
using Xunit;

/// <summary>One test for each job the game offers, run as a player would.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void StartScreenPlaysMusicAndOpensEachScreen()
	{
		// The saved volume is set before Host.Start, and the printed sound line shows it to two
		// decimals, 0.5 as 0.50.
		PlayerPrefs.SetFloat("BgmValue", 0.5f);
		Host.Start(null);
		Run("wait 0.02", "click MoreGames");
		string printed = Printed();
		Assert.Contains("sound Main Camera volume 0.50", printed);
		Assert.Contains("MoreGame", printed);
		Run("click Setting", "wait 0.02");
		Assert.Equal("Setting", Scene);
		Run("click Back", "wait 0.02", "click Help", "wait 0.02");
		Assert.Equal("Help", Scene);
		Run("click Back", "wait 0.02", "click Start");
		// Right after Start is clicked the scene still reads StartSurface; ChooseLevel comes only
		// after two more steps.
		Assert.Equal("StartSurface", Scene);
		Run("wait 0.02", "wait 0.02");
		Assert.Equal("ChooseLevel", Scene);
		Run("click Back", "wait 0.02");
		Assert.Equal("StartSurface", Scene);
	}

	[Fact]
	public void BoxOpensAndLogoPulses()
	{
		Host.Start(null);
		Run("wait 0.1");
		Transform logo = Host.Find("Logo").transform, picture = Host.Find("BoxPicture").transform;
		Vector3 scale = logo.localScale;
		float turn = logo.localRotation.eulerAngles.z;
		Run("click Box", "wait 0.4");
		Assert.Contains("animation Box plays Open", Printed());
		// The picture starts at zero width and has reached full width 1.6 seconds after the click.
		Assert.Equal(0, picture.localScale.x);
		Run("wait 1.2");
		Assert.Equal(1, picture.localScale.x, 3);
		Assert.NotEqual(scale.x, logo.localScale.x);
		Assert.NotEqual(turn, logo.localRotation.eulerAngles.z);
	}

	[Fact]
	public void ChooseScreenShowsGradesDragsAndLoadsOpenLevels()
	{
		// A saved grade of 2 for level 1 lights two of its three stars (sprite ids 1, 1, 0) and
		// opens level 2, whose lock is scaled to zero, while level 3 stays locked.
		PlayerPrefs.SetInt("Level1", 2);
		Host.Start(null);
		Run("click Start", "wait 0.1");
		Assert.Equal("1", Get<tk2dTextMesh>("Number_1").text);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Get<tk2dSprite>("Star1_1").spriteId, Get<tk2dSprite>("Star2_1").spriteId, Get<tk2dSprite>("Star3_1").spriteId });
		Assert.Equal(0, Host.Find("Lock_2").transform.localScale.x);
		Assert.Equal(1, Host.Find("Lock_3").transform.localScale.x);
		Run("mouse down 400 240", "wait 0.02", "mouse move 200 240", "wait 0.02");
		// A 200-pixel drag to the left puts the pages at x -0.83; a drag far past the last page
		// still leaves them at -3.3.
		Assert.Equal(-0.83f, Host.Find("Pages").transform.position.x, 2);
		Run("mouse move -2000 240", "wait 0.02", "mouse up -2000 240", "wait 0.02");
		Assert.Equal(-3.3f, Host.Find("Pages").transform.position.x, 2);
		// Level 3 is locked, so its button leaves the scene as it is; level 2 is open and loads.
		Run("click Button_3", "wait 2.1");
		Assert.Equal("ChooseLevel", Scene);
		Run("click Button_2", "wait 2.1");
		Assert.Equal("LoadScene", Scene);
		Assert.Equal(2, GameData.currentLevel);
	}

	[Fact]
	public void LoadingBarFillsSurvivesTheLoadAndGoesWithTheLevel()
	{
		Host.Start(null);
		Run("click Start", "wait 0.1", "click Button_1", "wait 2.1");
		Assert.Equal("LoadScene", Scene);
		Assert.Equal(400, Get<tk2dTiledSprite>("LoadingBar").dimensions.x);
		Assert.Equal(1, Host.Find("LoadingCar").transform.localPosition.x, 3);
		Assert.True(Get<tk2dTiledSprite>("Progress").dimensions.x > 0);
		// The level is not built 2.8 seconds into loading but is 0.2 seconds later, and by then
		// the Loading object is gone.
		Run("wait 2.8");
		Assert.True(GameMain.GetInstance() == null);
		Run("wait 0.2");
		Assert.True(GameMain.GetInstance() != null);
		Assert.Equal("LoadScene", Scene);
		Assert.Null(GameObject.Find("Loading"));
	}

	[Fact]
	public void SettingSliderFollowsThePointerAndSavesTheVolume()
	{
		Host.Start(null);
		Run("click Setting", "wait 0.02", "press MusicSlider", "mouse move 600 240", "wait 0.1", "release MusicSlider", "mouse move 0 240", "wait 0.1");
		// Both saved values fit value = (x - 160) / 480: x 600 gives 0.917, x 200 gives 0.083. The
		// move to x 0 after the release leaves the music at 0.917, and its bar is 0.917 x 200 =
		// 183.3 wide.
		Assert.Equal(0.917f, PlayerPrefs.GetFloat("BgmValue", 0), 3);
		Assert.Equal(0.917f, Camera.main.audio.volume, 3);
		Assert.Equal(183.3f, Get<tk2dTiledSprite>("MusicSliderBar").dimensions.x, 1);
		Run("press SoundSlider", "mouse move 200 240", "wait 0.1", "release SoundSlider");
		Assert.Equal(0.083f, PlayerPrefs.GetFloat("SoundValue", 0), 3);
		Run("key Escape", "wait 0.02");
		Assert.Equal("StartSurface", Scene);
	}

	[Fact]
	public void HelpAppliesTheMusicAndGoesBack()
	{
		PlayerPrefs.SetFloat("BgmValue", 0.3f);
		Host.Start(null);
		Run("wait 0.02", "click Help", "wait 0.04");
		Assert.Equal(0.3f, Camera.main.audio.volume, 3);
		Run("key Escape", "wait 0.02");
		Assert.Equal("StartSurface", Scene);
	}

	[Fact]
	public void TimerCountsDownInMinutesAndSeconds()
	{
		Level();
		Assert.Equal("03:19", Get<tk2dTextMesh>("Time").text);
		Run("wait 60");
		Assert.Equal("02:19", Get<tk2dTextMesh>("Time").text);
	}

	[Fact]
	public void GasBrakeAndSteeringDriveTheWheelsAndLights()
	{
		Level();
		Car car = Car.GetInstance();
		Run("press Gas", "axis Horizontal 1", "wait 0.1");
		Assert.Equal(10, car.wfl.motorTorque);
		Assert.Equal(30, car.wfl.steerAngle);
		Assert.True(car.rightLight.renderer.enabled);
		Assert.False(car.leftLight.renderer.enabled);
		Assert.True(car.motoSound.isPlaying);
		// The Gear click reverses, so the same gas gives torque -10.
		Run("release Gas", "click Gear", "press Gas", "wait 0.02");
		Assert.Equal(-10, car.wfr.motorTorque);
		Run("release Gas", "axis Horizontal 0", "press Brake", "wait 0.02");
		Assert.Equal(100, car.wbl.brakeTorque);
		Assert.True(car.leftLight.renderer.enabled && car.rightLight.renderer.enabled);
		// Two seconds after the brake is released, the brake torque has settled at 5 and the
		// engine sound has stopped.
		Run("release Brake", "wait 2");
		Assert.Equal(5, car.wbl.brakeTorque);
		Assert.False(car.motoSound.isPlaying);
	}

	[Fact]
	public void WheelSteersOnAndroidAndEasesBack()
	{
		Level(1, "Android");
		Car car = Car.GetInstance();
		Vector3 centre = Get<Camera>("UICamera").WorldToScreenPoint(Host.Find("Wheel").transform.position);
		Run($"touch begin {centre.x + 60} {centre.y}", "wait 0.02", $"touch move {centre.x} {centre.y + 60}", "wait 0.02");
		// Turning the touch from 60 pixels right of the wheel's centre to 60 pixels above it is a
		// quarter turn: angle 90.
		Assert.Equal(90, GameMain.GetInstance().pan.angle, 1);
		Run("wait 0.02");
		Assert.Equal(-7.5f, car.wfl.steerAngle, 1);
		foreach (string point in new[] { "10 -60", "10 60", "-10 60", "-10 -60", "10 -60", "10 60" })
		{
			string[] xy = point.Split(' ');
			Run($"touch move {centre.x + int.Parse(xy[0])} {centre.y + int.Parse(xy[1])}", "wait 0.02");
		}
		// The six moves wind the wheel on until the angle reads 360; one second after the touch
		// ends it has eased back 50 degrees to 310.
		Assert.Equal(360, GameMain.GetInstance().pan.angle);
		Run($"touch end {centre.x} {centre.y + 60}", "wait 1");
		Assert.Equal(310, GameMain.GetInstance().pan.angle, 0);
	}

	[Fact]
	public void CameraFollowsTheBusAndTheViewToggleSwapsToTheDriver()
	{
		Level();
		Run("move Car 0 0 40 0", "wait 0.02");
		Transform follow = Host.Find("Main Camera").transform;
		// With the car at z 40 the camera sits 15 behind and 5 above it, so it pitches down by
		// atan(5 / 15) = 18.4 degrees.
		Assert.Equal(new Vector3(0, 5, 25), follow.position);
		Assert.Equal(18.4f, follow.eulerAngles.x, 1);
		Run("click View");
		Assert.True(Host.Find("DriverCamera").activeInHierarchy);
		Assert.False(follow.gameObject.activeInHierarchy);
		Run("click View");
		Assert.True(follow.gameObject.activeInHierarchy);
		Assert.False(Host.Find("DriverCamera").activeInHierarchy);
	}

	[Fact]
	public void PauseFreezesAndEachButtonLoadsItsScene()
	{
		Level();
		DogControl dog = Get<DogControl>("Dog");
		dog.SetWalkState();
		Run("click Pause", "wait 1");
		Assert.False(dog.inWalkState);
		Assert.True(Host.Find("StopMenu").activeInHierarchy);
		// While paused, a second of waiting leaves the timer at 03:19; after Continue the same
		// wait takes it to 03:18.
		Assert.Equal("03:19", Get<tk2dTextMesh>("Time").text);
		Run("click Continue", "wait 1");
		Assert.False(Host.Find("StopMenu").activeInHierarchy);
		Assert.Equal("03:18", Get<tk2dTextMesh>("Time").text);
		foreach (var (button, scene) in new[] { ("StopRetry", "LoadScene"), ("StopChoose", "ChooseLevel"), ("StopHome", "StartSurface") })
		{
			// Each button leaves the level, so the level is started again before the next button
			// is tried.
			Level();
			Run("click Pause", "click " + button, "wait 0.02");
			Assert.Equal(scene, Scene);
		}
	}

	[Fact]
	public void PassengersBoardAtTheGetOnStop()
	{
		Level();
		// At the boarding stop, z 60, the door is not usable after one second, and its light is
		// flashing 0.2 seconds later.
		Run("move Car 0 0 60 0", "wait 1");
		Assert.False(Get<tk2dUIToggleButton>("Door").enabled);
		Run("wait 0.2");
		Assert.True(Get<FlashControl>("DoorOn").inflash);
		Run("click Door", "wait 1");
		Assert.False(Get<tk2dButton>("Gas").enabled);
		Assert.True(Get<PassagerControl>("Passager1").inGetOnState || Get<PassagerControl>("Passager2").inGetOnState);
		Run("wait 5");
		Assert.False(Host.Find("Passager1").activeSelf || Host.Find("Passager2").activeSelf);
		Assert.False(Car.GetInstance().emptyBus);
		Run("click Door");
		Assert.True(Get<tk2dButton>("Gas").enabled);
		Assert.False(Get<tk2dUIToggleButton>("Door").enabled);
	}

	[Fact]
	public void PassengersAlightAndTheWinMenuShowsStarsThenButtons()
	{
		Level();
		Board();
		Printed();
		Alight();
		WaitFor(() => GameData.isWin);
		Assert.True(Host.Find("Passager2").activeSelf);
		PassagerControl first = Get<PassagerControl>("Passager1");
		Assert.Equal(first.getOffSpline.GetPositionOnSpline(1), first.transform.position);
		Assert.Equal(160, first.getOffSpline.transform.parent.position.z);
		Assert.True(GameData.isWin);
		Run("wait 2.5");
		string printed = Printed();
		Assert.Contains("sound StarSound volume 1.00 pitch 1.00", printed);
		Assert.Contains("pitch 1.60", printed);
		Assert.Equal(0, Host.Find("Next").transform.localScale.x);
		Run("wait 1.3");
		Assert.Equal(1, Host.Find("Next").transform.localScale.x, 3);
		Assert.Contains("sound WinSound", Printed());
		Assert.Equal(3, PlayerPrefs.GetInt("Level1", -1));
		Run("click Next", "wait 1.3");
		Assert.Equal("LoadScene", Scene);
		Assert.Equal(2, GameData.currentLevel);
	}

	[Fact]
	public void HittingABuildingEndsTheLevelAndRetryReloadsIt()
	{
		Level();
		// Cleared first so the assertion sees text written by the crash and not text left from
		// before.
		Get<tk2dTextMesh>("OverTip").text = "";
		Run("move Car 12 0 100 0", "wait 0.02");
		Assert.Equal("Bus crash.", Get<tk2dTextMesh>("OverTip").text);
		string printed = Printed();
		Assert.Contains("sound BuildingSound", printed);
		Assert.Contains("vibrate", printed);
		// The game-over sound is not played in the step of the hit but within the next 0.6
		// seconds.
		Assert.DoesNotContain("GameOverSound", printed);
		Run("wait 0.6");
		Assert.Contains("sound GameOverSound", Printed());
		Assert.Equal(1, Host.Find("GameOverMenu").transform.localScale.x);
		Run("click OverRetry", "wait 4.3");
		Assert.False(GameData.isGameOver);
		Assert.Equal(0, GameOverMenu.GetInstance().transform.localScale.x);
	}

	[Fact]
	public void MovableObstacleCostsThreeSecondsOnce()
	{
		Level();
		float before = GameData.gameTime;
		Run("move Car 5 0 120 0", "wait 0.02");
		// The hit costs three seconds on top of the 0.02-second step. Leaving and driving back in
		// adds only two more steps, 3.06 in all, so the penalty is taken once.
		Assert.Equal(before - 3.02f, GameData.gameTime, 2);
		Assert.Contains("sound ObstacleSound", Printed());
		Run("move Car 0 0 120 0", "wait 0.02", "move Car 5 0 120 0", "wait 0.02");
		Assert.Equal(before - 3.06f, GameData.gameTime, 2);
	}

	[Fact]
	public void MarkerFollowsTheRouteToBothStops()
	{
		Level();
		Run("move Car 0 0 30 0", "wait 0.02");
		// The boarding stop at z 60 is 60 / 160 of the way to the drop-off at z 160, and the
		// marker spans x -0.95 to 0.95, 1.9 wide. At z 30, half the first leg: -0.95 + 0.1875 x
		// 1.9 = -0.59. At z 110, half the second: -0.95 + 0.6875 x 1.9 = 0.36.
		float share = 60 / 160f;
		Assert.Equal(-0.95f + 0.5f * share * 1.9f, Get<tk2dSprite>("Marker").transform.localPosition.x, 2);
		Board();
		Run("move Car 0 0 110 0", "wait 0.02");
		Assert.Equal(-0.95f + (share + 0.5f * (1 - share)) * 1.9f, Get<tk2dSprite>("Marker").transform.localPosition.x, 2);
	}

	[Fact]
	public void TipShowsNearATrafficLightForThreeSeconds()
	{
		Level();
		Assert.Equal(0, Host.Find("Tip3").transform.localScale.x);
		Run("move Car 0 0 10 0", "wait 0.04");
		Assert.Equal(1, Host.Find("Tip3").transform.localScale.x);
		Run("wait 3");
		Assert.Equal(0, Host.Find("Tip3").transform.localScale.x);
	}

	[Fact]
	public void DogWalksOnlyWhileItsTriggerIsClearAndBarksWhenHit()
	{
		Level();
		DogControl dog = Get<DogControl>("Dog");
		Vector3 start = dog.transform.position;
		dog.stateChangeSpeedTime = 1000;
		dog.SetWalkState();
		Run("wait 1");
		Assert.NotEqual(start, dog.transform.position);
		Vector3 ahead = Host.Find("DogTrigger").transform.position;
		// Putting the car 2.2 past the trigger's z stops the walk, and the dog then holds still
		// until the car is moved away.
		Run($"move Car {ahead.x} 0 {ahead.z + 2.2f} 0", "wait 0.1");
		Assert.False(dog.inWalkState);
		Vector3 stopped = dog.transform.position;
		Run("wait 1");
		Assert.Equal(stopped, dog.transform.position);
		Run("move Car 0 0 0 0", "wait 0.02");
		Assert.True(dog.inWalkState);
		Run($"move Car {stopped.x} 0 {stopped.z} 0", "wait 0.02");
		Assert.Equal(GameData.gameOverMsg[1], Get<tk2dTextMesh>("OverTip").text);
		Assert.Contains("sound Dog", Printed());
	}

	[Fact]
	public void SceneryMoves()
	{
		Level();
		Run("wait 0.1");
		DateTime now = DateTime.Now;
		float minute = now.Minute + now.Second / 60f;
		// The minute hand turns back 6 degrees a minute from 360: at 15 minutes 30 seconds, 360 -
		// 15.5 x 6 = 267.
		Assert.Equal(360 - minute * 6, Host.Find("MinuteHand").transform.localRotation.eulerAngles.x, 0);
		Run("wait 10");
		float lamp = Host.Find("Lamp").transform.localRotation.eulerAngles.y;
		Assert.InRange(lamp, 219, 301);
		float offset = Get<Renderer>("Arrow").material.mainTextureOffset.y;
		Run("wait 0.02");
		// Each 0.02-second step shifts the arrow texture by 0.01; Repeat keeps the difference
		// right when the offset wraps past 1.
		Assert.Equal(0.01f, Mathf.Repeat(Get<Renderer>("Arrow").material.mainTextureOffset.y - offset, 1), 3);
		Run("move Car 0 0 60 0", "wait 1.2");
		Color first = Get<tk2dSprite>("DoorOn").color;
		Run("wait 0.1");
		Assert.NotEqual(first.a, Get<tk2dSprite>("DoorOn").color.a);
	}

	[Fact]
	public void TutorialTurnsToItsSecondPageThenGoesForGood()
	{
		Level();
		Run("mouse down 400 240", "wait 0.02");
		Assert.Equal(0, Host.Find("TutorialPage1").transform.localScale.x);
		Assert.Equal(1, Host.Find("TutorialPage2").transform.localScale.x);
		Run("mouse down 400 240", "wait 0.02");
		// A second tap removes the tutorial, and a retry does not bring it back.
		Assert.Null(GameObject.Find("Tutorial"));
		Run("click Pause", "click StopRetry", "wait 4.3");
		Assert.True(GameMain.GetInstance() != null);
		Assert.Null(GameObject.Find("Tutorial"));
	}

	[Fact]
	public void DemoButtonsSpinTheObjectAndReloadTheScene()
	{
		Host.Start(null);
		Run("load tk2dDemo", "click SpinLeft", "wait 1");
		// One second of spinning left turns 4 degrees, and the stop holds it there. Two seconds of
		// spinning right take it back 8, to -4, which reads as 356.
		Assert.Equal(4, Host.Find("Spinner").transform.eulerAngles.y, 1);
		Run("click StopSpin", "wait 1");
		Assert.Equal(4, Host.Find("Spinner").transform.eulerAngles.y, 1);
		Run("click SpinRight", "wait 2");
		Assert.Equal(356, Host.Find("Spinner").transform.eulerAngles.y, 1);
		Run("click ReloadButton", "wait 0.02");
		Assert.Contains("scene tk2dDemo loaded", Printed());
		Assert.Equal(0, Host.Find("Spinner").transform.eulerAngles.y);
	}

	[Fact]
	public void SoundSwitchedOffSilencesTheHitAndResetClearsTheEnd()
	{
		Level();
		GameData.SetSound(false);
		Run("move Car 12 0 100 0", "wait 0.02");
		Assert.True(GameData.isGameOver);
		Assert.DoesNotContain("BuildingSound", Printed());
		Run("click OverChoose", "wait 0.02");
		Assert.Equal("ChooseLevel", Scene);
		Run("click Button_1", "wait 5.5");
		Assert.False(GameData.isGameOver || GameData.isStop);
	}
}
