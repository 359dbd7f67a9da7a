/*
 * Drives the game through Game.Run lines, as a typed session would, and checks the scene, the
 * saved PlayerPrefs and the printed output after each step. xUnit makes a new instance for each
 * test, so the constructor gives every test a wiped save file and a freshly built scene. Play
 * captures only what its own lines print. The helpers read the live scene: Shown is true only for
 * active objects, and Text reads the label that the scene builder puts as an object's first child.
 * Every Run line also runs one frame of 0.02 s, so a command's results can be checked as soon as
 * Play returns.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene, time and saves are shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// What a player does, played on the scene that example/ builds, from a first start.
/// </summary>
public class GameTests {
	public GameTests () {
		// Wiping the saves first means the game's first start finds no keys and writes its
		// defaults, which the first test checks.
		PlayerPrefs.DeleteAll ();
		Game.Start ();
	}

	static string Play (params string[] lines) {
		// Console output is redirected to a fresh writer on each call and never restored, so
		// output printed by Start in the constructor is not captured.
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		foreach (string line in lines)
			Game.Run (line);
		return output.ToString ();
	}

	static string ToLevel (int level) {
		// Menu, car selection, level menu, then the loading screen for the given level, followed
		// by 4 s (200 frames), which is enough for the level to appear. The output is returned so
		// that callers can search it for ad lines.
		return Play ("MasterController Play", "MasterController Select", "MasterController LoadingScreen_LoadLevel " + level, "wait 4");
	}

	static bool Shown (string name) {
		// A missing or inactive object is null, which converts to false.
		return GameObject.Find (name);
	}

	static string Text (string name) {
		// Throws a NullReferenceException if the object is not active.
		return GameObject.Find (name).transform.GetChild (0).GetComponent<Text> ().text;
	}

	static bool Pressable (string name) {
		return GameObject.Find (name).GetComponent<Button> ().interactable;
	}

	static carController Car () {
		return GameObject.Find ("Car").GetComponent<carController> ();
	}

	[Fact]
	public void StartSavesTheDefaultsOnceAndAppliesTheSound () {
		Assert.True (Shown ("MainMenu") && Shown ("MenuScenery") && Shown ("Car"));
		// Default saves are Car1 "11110" and Car8 "11111". After coins and sound are changed, a
		// second Start keeps 70 coins and mutes the sound, so the defaults are written only once.
		Assert.Equal ("11110", PlayerPrefs.GetString ("Car1"));
		Assert.Equal ("11111", PlayerPrefs.GetString ("Car8"));
		Assert.Equal (new[] { 0, 1, 1, 0 }, new[] { PlayerPrefs.GetInt ("Coins"), PlayerPrefs.GetInt ("Sound"), PlayerPrefs.GetInt ("Levels"), PlayerPrefs.GetInt ("Adsint") });
		PlayerPrefs.SetInt ("Coins", 70);
		PlayerPrefs.SetInt ("Sound", 0);
		Game.Start ();
		Assert.Equal (70, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (0f, AudioListener.volume);
	}

	[Fact]
	public void CarSelectionShowsTheSavedLevelsAndSelect () {
		// The first four digits of "23450" are the four levels shown. In these tests a last digit
		// of 0 shows Select, and 1 shows Purchase instead.
		PlayerPrefs.SetString ("Car1", "23450");
		Play ("MasterController Play");
		Assert.True (Shown ("CarSelection") && Shown ("SelectionScenery") && Shown ("Select") && !Shown ("Purchase"));
		Assert.Equal ("2345", Text ("Engine") + Text ("Suspension") + Text ("Body") + Text ("Stability"));
		Assert.True (PlayerPrefs.HasKey ("SelectedCar"));
	}

	[Fact]
	public void ChangeCarsWrapsAroundAndShowsThePrice () {
		// From car 0, -1 wraps to 7. Two steps of +1 then go to 0 and 1, and both cars cost 800.
		Play ("MasterController Play", "MasterController ChangeCars -1");
		Assert.Equal (7, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.True (Shown ("Purchase") && !Shown ("Select"));
		Assert.Equal ("800", Text ("Purchase"));
		Play ("MasterController ChangeCars 1", "MasterController ChangeCars 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedCar"));
		Assert.Equal ("800", Text ("Purchase"));
	}

	[Fact]
	public void UpgradeRaisesOneLevelForCoinsAndKeepsOwnership () {
		PlayerPrefs.SetInt ("Coins", 5000);
		// Updatedata 3 raises the third digit ("11110" to "11210") for 500 coins. Switching away
		// and back re-reads the save: Body shows 2 and the car is still owned.
		Play ("MasterController Play", "CarSelection Updatedata 3");
		Assert.Equal ("11210", PlayerPrefs.GetString ("Car1"));
		Assert.Equal (4500, PlayerPrefs.GetInt ("Coins"));
		Play ("MasterController ChangeCars 1", "MasterController ChangeCars -1");
		Assert.Equal ("2", Text ("Body"));
		Assert.True (Shown ("Select"));
	}

	[Fact]
	public void UpgradeStopsAtNineAndOnAShortageOpensTheTopUpPanel () {
		PlayerPrefs.SetString ("Car1", "91110");
		PlayerPrefs.SetInt ("Coins", 500);
		// A digit already at 9 changes nothing and opens no panel. The Suspension upgrade with 500
		// coins opens AddPanel and leaves both the save and the coins as they were.
		Play ("MasterController Play", "CarSelection Updatedata 1");
		Assert.Equal ("91110", PlayerPrefs.GetString ("Car1"));
		Assert.False (Shown ("AddPanel"));
		Play ("CarSelection Updatedata 2");
		Assert.True (Shown ("AddPanel"));
		Assert.Equal ("91110", PlayerPrefs.GetString ("Car1"));
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void PurchaseNeedsMoreThanThePrice () {
		PlayerPrefs.SetInt ("Coins", 800);
		// Car2 costs 800, and exactly 800 coins is refused. With 801 coins the purchase succeeds,
		// 1 coin is left, and the last digit turns to 0.
		Play ("MasterController Play", "MasterController ChangeCars 1", "CarSelection purchaseBarButton");
		Assert.True (Shown ("CoinInefficient"));
		Assert.Equal ("11111", PlayerPrefs.GetString ("Car2"));
		PlayerPrefs.SetInt ("Coins", 801);
		Play ("CarSelection purchaseBarButton");
		Assert.Equal ("11110", PlayerPrefs.GetString ("Car2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Coins"));
		Assert.True (Shown ("Select") && !Shown ("Purchase"));
	}

	[Fact]
	public void PopupsCloseAndShowAdsNeedsANetwork () {
		// With no coins, this upgrade opens AddPanel. internetReachability is static and keeps its
		// set value after this test.
		Play ("MasterController Play", "CarSelection Updatedata 1");
		Application.internetReachability = NetworkReachability.NotReachable;
		Play ("CarSelection ShowAds");
		Assert.True (Shown ("NoNetworkPanel") && !Shown ("AddPanel"));
		Play ("CarSelection Cancel", "CarSelection Updatedata 1");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		string output = Play ("CarSelection ShowAds");
		Assert.Contains ("ad: interstitial shown", output);
		Assert.False (Shown ("NoNetworkPanel") || Shown ("AddPanel"));
	}

	[Fact]
	public void LevelMenuLocksUnreachedLevelsAndPages () {
		// Levels = 3: buttons 1 to 3 can be pressed, and button 4 is locked with the Lock sprite.
		// Only Page1 is shown; Back is pressable from page 2, and Next stops at page 5.
		PlayerPrefs.SetInt ("Levels", 3);
		Play ("MasterController Play", "MasterController Select");
		Assert.True (Shown ("Page1") && !Shown ("Page2"));
		Assert.True (Pressable ("LevelButton3"));
		Assert.False (Pressable ("LevelButton4"));
		Assert.Equal ("Lock", GameObject.Find ("LevelButton4").GetComponent<Image> ().sprite.name);
		Play ("LevelMenu NextLevel 1");
		Assert.True (Shown ("Page2") && Pressable ("Back") && Pressable ("Next"));
		Play ("LevelMenu NextLevel 1", "LevelMenu NextLevel 1", "LevelMenu NextLevel 1", "LevelMenu NextLevel 1");
		Assert.True (Shown ("Page5") && !Pressable ("Next"));
		Play ("LevelMenu NextLevel -1", "LevelMenu NextLevel -1", "LevelMenu NextLevel -1", "LevelMenu NextLevel -1");
		Assert.True (Shown ("Page1") && !Pressable ("Back"));
	}

	[Fact]
	public void LevelMenuBackReturnsToCarSelection () {
		// The selected car (index 1) is shown again under SelectPoint with its Car2 paint.
		Play ("MasterController Play", "MasterController ChangeCars 1", "MasterController Select", "MasterController LevelmenuBack");
		Assert.True (Shown ("CarSelection") && Shown ("SelectionScenery") && !Shown ("LevelMenu"));
		Assert.Equal ("SelectPoint", GameObject.Find ("Car").transform.parent.gameObject.name);
		Assert.Equal ("Car2", Car ().p1.material.name);
	}

	[Fact]
	public void LoadingScreenLeadsToTheLevelWithTheSelectedCar () {
		PlayerPrefs.SetString ("Car3", "11110");
		// Car3 is owned through its save. Counting the frame of the LoadingScreen line, 3.92 s
		// have passed after wait 3.9 and 4.02 s after the next wait 0.1, so the level appears
		// between them.
		Play ("MasterController Play", "MasterController ChangeCars 1", "MasterController ChangeCars 1", "MasterController Select", "MasterController LoadingScreen_LoadLevel 3", "wait 3.9");
		Assert.True (Shown ("LoadingScreen") && !Shown ("Level3"));
		Play ("wait 0.1");
		Assert.True (Shown ("Level3") && Shown ("Controls") && !Shown ("LoadingScreen") && !Shown ("LevelMenu"));
		Assert.Equal ("Car3", Car ().p1.material.name);
	}

	[Fact]
	public void CarIsTunedFromItsFourLevels () {
		// The digits 3, 4, 5, 6 give speedF 1600, tyre suspension frequency 6, body joint
		// breakForce 305 and rotation speed 160.
		PlayerPrefs.SetString ("Car1", "34560");
		ToLevel (1);
		carController car = Car ();
		Assert.Equal (1600f, car.speedF);
		Assert.Equal (6f, car.wheeljointtyre [1].suspension.frequency);
		Assert.Equal (305f, car.Bodyjoints [4].breakForce);
		Assert.Equal (160f, car.carRotationSpeed);
	}

	[Fact]
	public void DrivingRunsTheMotorsAndTurnsTheCarInTheAir () {
		ToLevel (1);
		carController car = Car ();
		// With Tyre1 on the ground, racing runs both motors at -1400 and adds no torque. Releasing
		// turns both motors off.
		Play ("ground Tyre1 on", "miniController PressRace 1");
		Assert.True (car.frontwheel.useMotor);
		Assert.Equal (-1400f, car.frontwheel.motor.motorSpeed);
		Assert.Equal (-1400f, car.backwheel.motor.motorSpeed);
		Assert.Equal (0f, car.GetComponent<Rigidbody2D> ().totalTorque);
		Play ("miniController PressRace 0");
		Assert.False (car.frontwheel.useMotor || car.backwheel.useMotor);
		// Two frames: the axis held at -1, then released, leave the motor speed at 800.
		Play ("key Horizontal -1", "key Horizontal 0");
		Assert.Equal (800f, car.frontwheel.motor.motorSpeed);
		// In the air, racing backwards adds torque. The stub never resets totalTorque, so -100 is
		// the sum of every AddTorque since the car spawned.
		Play ("ground Tyre1 off", "miniController PressRace -1");
		Assert.Equal (-100f, car.GetComponent<Rigidbody2D> ().totalTorque);
	}

	[Fact]
	public void CameraFollowsAndItsOffsetButtonsShift () {
		ToLevel (1);
		smoothfollow2d follow = GameObject.Find ("MainCamera").GetComponent<smoothfollow2d> ();
		// The level view uses camera size 13. Offsetx held for 0.5 s (25 frames) moves offset.x
		// past 1.1, and after AllButtonoff it stays put.
		Assert.Equal (13f, GameObject.Find ("MainCamera").GetComponent<Camera> ().orthographicSize);
		Play ("MainCamera Offsetx", "wait 0.5", "MainCamera AllButtonoff");
		float shifted = follow.offset.x;
		Assert.True (shifted > 1.1f);
		Play ("wait 0.5");
		Assert.Equal (shifted, follow.offset.x);
		// SetOn toggles the four direction buttons: on the first time, off the second.
		Play ("CameraSettings SetOn");
		Assert.True (Shown ("Up") && Shown ("Down") && Shown ("Left") && Shown ("Right"));
		Play ("CameraSettings SetOn");
		Assert.False (Shown ("Up"));
	}

	[Fact]
	public void CoinAddsTwentyFiveAndGoes () {
		ToLevel (1);
		// A coin plays its sound, adds 25 coins and hides its sprite at once. The object itself is
		// gone within 0.2 s (10 frames).
		Assert.Contains ("sound: coin", Play ("touch Car Coin1"));
		Assert.Equal ("25", GameObject.Find ("Coins").GetComponent<Text> ().text);
		Assert.False (GameObject.Find ("Coin1").GetComponent<SpriteRenderer> ().enabled);
		Play ("wait 0.2");
		Assert.False (Shown ("Coin1"));
	}

	[Fact]
	public void FinishUnlocksFromTheHighestLevelAndGoesOn () {
		// Finishing level 1 shows an ad and saves Levels = 2. Nextlevel loads level 2 with a new
		// car, so the reference comparison differs.
		Assert.Contains ("ad: interstitial shown", ToLevel (1) + Play ("touch Car Finish"));
		Assert.True (Shown ("FinishMenu") && Pressable ("NextLevelButton"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Levels"));
		carController first = Car ();
		Play ("MasterController Nextlevel");
		Assert.True (Shown ("Level2") && !Shown ("FinishMenu") && !Shown ("LoadingScreen") && Car () != first);
		// With Levels = 5, finishing level 2 keeps 5; the saved count is never lowered.
		PlayerPrefs.SetInt ("Levels", 5);
		Play ("touch Car Finish", "MasterController finishlevelresume");
		Assert.Equal (5, PlayerPrefs.GetInt ("Levels"));
		Assert.True (!Shown ("FinishMenu") && Shown ("Controls"));
	}

	[Fact]
	public void NextLevelButtonStopsAtLevelFifty () {
		ToLevel (50);
		// Level 50 has no next level, so its button can't be pressed.
		Play ("touch Car Finish");
		Assert.False (Pressable ("NextLevelButton"));
	}

	[Fact]
	public void CrashEndsTheGameTwoSecondsLater () {
		ToLevel (1);
		// The push line runs one frame, so 1.92 s have passed here and 2.12 s after the next wait.
		// The car is gone before then, and the game-over menu appears between those times.
		Play ("push Car 300", "wait 1.9");
		Assert.True (!Shown ("Car") && !Shown ("GameOverMenu"));
		Play ("wait 0.2");
		Assert.True (Shown ("GameOverMenu") && !Shown ("Controls"));
		// After restarting, the new car's Head touching the Ground also removes the car.
		Play ("MasterController restart", "touch Head Ground");
		Assert.False (Shown ("Car"));
	}

	[Fact]
	public void StrongBodyHoldsThePush () {
		PlayerPrefs.SetString ("Car1", "11910");
		ToLevel (1);
		// The push only destroys joints with breakForce under 300; with body level 9 none break.
		Play ("push Car 300", "wait 3");
		Assert.True (Shown ("Car") && !Shown ("GameOverMenu"));
	}

	[Fact]
	public void PauseStopsTimeUntilResume () {
		ToLevel (1);
		// Pausing shows an ad, hides the controls and sets timeScale to 0. Frames still run, but
		// game time stops.
		Assert.Contains ("ad: interstitial shown", Play ("MasterController PauseFunction"));
		Assert.True (Shown ("PauseMenu") && !Shown ("Controls"));
		Assert.Equal (0f, Time.timeScale);
		Play ("MasterController Resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (!Shown ("PauseMenu") && Shown ("Controls"));
	}

	[Fact]
	public void RestartsRespawnTheCarOrReloadTheScene () {
		ToLevel (2);
		// Pushing and then restarting twice leaves exactly one active Player in Level2.
		Play ("push Car 300", "MasterController restart", "MasterController restart");
		Assert.True (Shown ("Car") && Shown ("Level2"));
		Assert.Single (Engine.Active (), go => go.tag == "Player");
		// Each of the three Restart handlers goes back to the main menu. The level is loaded again
		// before trying the next one.
		foreach (string restart in new[] { "Car Restart", "miniController Restart", "MasterController Restart" }) {
			Play (restart);
			Assert.True (Shown ("MainMenu") && !Shown ("Level2"));
			ToLevel (2);
		}
	}

	[Fact]
	public void SoundButtonsMuteAndAreSaved () {
		// SoundOnPlease mutes the sound and swaps the buttons, and the mute survives another
		// Start. SoundOFFPlease restores volume 1 and saves Sound = 1.
		Play ("Sound SoundOnPlease");
		Assert.True (Shown ("SoundOff") && !Shown ("SoundOn"));
		Assert.Equal (0f, AudioListener.volume);
		Game.Start ();
		Assert.Equal (0f, AudioListener.volume);
		Play ("Sound SoundOFFPlease");
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
	}

	[Fact]
	public void BackgroundScrollsAndFollowsTheScreen () {
		// The same listing lines are compared before and after 1 s (50 frames). The sky texture
		// then follows the screen: SelectionSky on car selection, Sky in a level.
		string[] before = Play ("show").Split ('\n'), after = Play ("wait 1", "show").Split ('\n');
		Assert.StartsWith ("Backdrop (shows BgMat _FrontTex=Sky ", before [2]);
		Assert.NotEqual (before [2], after [2]);
		Assert.StartsWith ("Background", before [3]);
		Assert.NotEqual (before [3], after [3]);
		Assert.Contains ("BgMat _FrontTex=SelectionSky", Play ("MasterController Play", "show"));
		Assert.Contains ("BgMat _FrontTex=Sky", ToLevel (1) + Play ("show"));
	}

	[Fact]
	public void ShareOpensTheStoreAndQuitEndsThreeSecondsLater () {
		// ShareLink opens the store page. Quity sets Quit about 3 s later: not yet at 2.92 s, but
		// by 3.12 s.
		Assert.Contains ("open URL: https://play.google.com/store/apps/details?id=", Play ("MasterController ShareLink"));
		Play ("MasterController Quity", "wait 2.9");
		Assert.False (Engine.Quit);
		Play ("wait 0.2");
		Assert.True (Engine.Quit);
	}
}
