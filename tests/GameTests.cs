/*
 * Plays levels through Example.Load and Example.Do and checks the " | "-separated state line they
 * return, along with statics and scene objects. Start clears PlayerPrefs and loads a level.
 * Started also waits out the 4.5 s countdown and sends startGame. Most assertions match
 * substrings, so each checks only the fields it names.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, as in Unity, so every test is in this one class and they run one at a time.
// Each loads a level through the example with fresh PlayerPrefs and plays it with typed commands.
public class GameTests {

	static string Start (params string[] args) {
		PlayerPrefs.DeleteAll ();
		return Example.Load (args);
	}

	// After the countdown, the start button.
	static string Started (params string[] args) {
		Start (args);
		Example.Do ("wait 4.5");
		return Example.Do ("startGame");
	}

	[Fact]
	public void LevelStartKeepsTheChosenVehiclesAndCountsDown () {
		// Right after loading, the countdown text is still empty. Harvester=1 and tractor=0 keep
		// Harvester1 and Tractor0, so the other two cannot be found.
		Assert.Contains ("panels 6 | countdown  |", Start ("Level3", "Harvester=1", "tractor=0"));
		Assert.Null (GameObject.Find ("Harvester0"));
		Assert.Null (GameObject.Find ("Tractor1"));
		Assert.Equal (new[] { "Harvester1", "Tractor0" }, Example.gamePlay.Players.Select (p => p.name));
		// Level3's time is 156 s.
		Assert.Equal (156f, timer.timeLeft);
		Assert.Contains ("countdown 3 |", Example.Do ("wait 1"));
		Assert.Contains ("countdown 2 |", Example.Do ("wait 1"));
		Assert.Contains ("countdown 1 |", Example.Do ("wait 1"));
		Assert.Contains ("countdown GO! |", Example.Do ("wait 1"));
		string start = Example.Do ("wait 0.5");
		// After 4.5 s panel 8 is shown. P_txt counts two areas left, with only the first one
		// active.
		Assert.Contains ("panels 8 | timeScale 1 | P_txt 3 / F : 2 |", start);
		Assert.Contains ("vehicle Harvester1 held", start);
		Assert.True (Example.gamePlay.parkingArea [0].activeSelf && !Example.gamePlay.parkingArea [1].activeSelf);
	}

	[Fact]
	public void StartGameShowsTheHudFreesTheVehicleAndRunsTheTime () {
		string driving = Started ("Level3", "Harvester=1");
		Assert.Contains ("panels 5,7 |", driving);
		// 156 s shows as 2:36. After 1.5 s more, 154.5 s is truncated to 154 and shows as 2:34.
		Assert.Contains ("time 2:36 |", driving);
		Assert.Contains ("vehicle Harvester1 free", driving);
		Assert.Contains ("time 2:34 |", Example.Do ("wait 1.5"));
	}

	[Fact]
	public void ParkingInEveryAreaCompletesTheLevelOnce () {
		Started ("Level3", "Harvester=1");
		// The first park hides area 0, shows area 1 and drops the count to 1. The second park
		// completes the level.
		Assert.Contains ("P_txt 3 / F : 1 |", Example.Do ("park"));
		Assert.True (!Example.gamePlay.parkingArea [0].activeSelf && Example.gamePlay.parkingArea [1].activeSelf);
		string done = Example.Do ("park");
		Assert.Contains ("panels 0 |", done);
		Assert.Contains ("Score : 6620 |", done);
		Assert.EndsWith ("LevelCompleted 3 TotalScore 6620 Coin 0", done);
		// Calling LeveComplete again leaves TotalScore at 6620, so the score is not added twice.
		Assert.EndsWith ("TotalScore 6620 Coin 0", Example.Do ("LeveComplete"));
	}

	[Fact]
	public void LevelCompletedNeverFallsAndStaysBelowTwenty () {
		Started ("Level3", "LevelCompleted=7");
		Example.Do ("park");
		// Level3 with LevelCompleted=7 keeps 7. Level20 with 19 keeps 19 and shows panel 2 instead
		// of panel 0.
		Assert.Contains ("LevelCompleted 7 ", Example.Do ("park"));
		Started ("Level20", "LevelCompleted=19");
		Example.Do ("park");
		string done = Example.Do ("park");
		Assert.Contains ("panels 2 |", done);
		Assert.Contains ("LevelCompleted 19 ", done);
	}

	[Fact]
	public void AnEdgeTouchedBlocksParkingUntilItIsLeft () {
		Started ("Level1");
		// Each edge on its own blocks parking while it is touched.
		foreach (string edge in new[] { "Top", "Buttom", "Left", "Right" }) {
			Example.Do ("touch " + edge);
			Assert.Contains ("P_txt 3 / F : 2 |", Example.Do ("park"));
			Example.Do ("leave " + edge);
		}
		Assert.Contains ("P_txt 3 / F : 1 |", Example.Do ("park"));
	}

	[Fact]
	public void CollisionsTakeLivesAndTheLastFailsTheLevel () {
		Started ("Level3");
		Example.Do ("park");
		// Each collision takes one from P_txt's first number. The sprite turns off after 1.6 s,
		// and the third collision ends in panel 1 with a score of 1000.
		Assert.Contains ("P_txt 2 / F : 1 | time 2:36 | coins  | distance 0.1 | collision on", Example.Do ("collisioneffect"));
		Assert.Contains ("collision off", Example.Do ("wait 1.6"));
		Example.Do ("collisioneffect");
		Example.Do ("wait 1.6");
		Example.Do ("collisioneffect");
		string failed = Example.Do ("wait 1.6");
		Assert.Contains ("panels 1 |", failed);
		Assert.Contains ("Score : 1000 |", failed);
		Assert.EndsWith ("TotalScore 1000 Coin 0", failed);
	}

	[Fact]
	public void TimeUpHoldsTheVehicleAndSavesTheCoins () {
		Started ("Level3", "Harvester=1");
		Example.Do ("coinCollect");
		// 157 s outlasts the 156 s limit. The collected coin is still saved, while the score is 0.
		string over = Example.Do ("wait 157");
		Assert.Contains ("panels 4 |", over);
		Assert.Contains ("time 0:00 |", over);
		Assert.Contains ("Score : 0 |", over);
		Assert.Contains ("vehicle Harvester1 held", over);
		Assert.EndsWith ("TotalScore 0 Coin 1", over);
	}

	[Fact]
	public void PauseStopsTheTimeAndResumeGoesOn () {
		Started ("Level3");
		Assert.Contains ("panels 3 | timeScale 0 |", Example.Do ("Pause"));
		// Time.timeScale 0 makes each frame's deltaTime 0, so timeLeft stays at 156 through ten
		// seconds of frames.
		Example.Do ("wait 10");
		Assert.Equal (156f, timer.timeLeft);
		Assert.Contains ("panels 5,7 | timeScale 1 |", Example.Do ("Resume"));
	}

	[Fact]
	public void EscapeWarnsOnlyAfterTheStart () {
		Start ("Level3");
		Example.Do ("wait 4.5");
		// Before startGame, Escape changes nothing. After it, panel 9 shows with time stopped.
		Assert.Contains ("panels 8 | timeScale 1 |", Example.Do ("esc"));
		Example.Do ("startGame");
		Assert.Contains ("panels 9 | timeScale 0 |", Example.Do ("esc"));
		Assert.Contains ("panels 5,7 | timeScale 1 |", Example.Do ("warning_cancel"));
		// LevelSelection is a menu scene, so its state is the name alone.
		Assert.Equal ("LevelSelection", Example.Do ("Quit_app"));
	}

	[Fact]
	public void ResultButtonsLoadTheirScenes () {
		Started ("Level3");
		Example.Do ("park");
		// Retry rebuilds the same level from its start.
		Assert.Contains ("Level3 | panels 6 | countdown  | timeScale 1 | P_txt 3 / F : 2 |", Example.Do ("Retry"));
		Assert.StartsWith ("Level4 |", Example.Do ("Next"));
		Assert.Equal ("LevelSelection", Example.Do ("Level"));
		Start ("Level3");
		Assert.Equal ("MainMenu", Example.Do ("Menu"));
	}

	[Fact]
	public void MiniMapTurnsOnAndZoomsOnlyWithinItsBounds () {
		Started ("Level1");
		Image mini = GameObject.Find ("CameraMini").GetComponent<Image> ();
		// Zooming does nothing while the map is off. Eight zoom-outs stop at 17, eight zoom-ins
		// stop at 3, and the mini-map's alpha is 255 when on and 40 when off.
		Assert.Contains ("map off 5 |", Example.Do ("Camera2 2"));
		Assert.Contains ("map on 5 |", Example.Do ("Camera2 1"));
		Assert.Equal (255, mini.color.a);
		for (int i = 0; i < 7; i++) {
			Example.Do ("Camera2 2");
		}
		Assert.Contains ("map on 17 |", Example.Do ("Camera2 2"));
		for (int i = 0; i < 7; i++) {
			Example.Do ("Camera2 3");
		}
		Assert.Contains ("map on 3 |", Example.Do ("Camera2 3"));
		Assert.Contains ("map off 3 |", Example.Do ("Camera2 1"));
		Assert.Equal (40, mini.color.a);
	}

	[Fact]
	public void ChangeVehicleDrivesTheOtherAndHoldsThisOne () {
		Started ("Level1", "tractor=1");
		GameObject harvester = Example.gamePlay.Players [0], tractor = Example.gamePlay.Players [1];
		// With tractor=1, Players[1] is Tractor1.
		Assert.Contains ("vehicle Tractor1 free", Example.Do ("ChangeVehicle 0"));
		Assert.Same (tractor, ParkingTrigger.PlayerCar);
		Assert.True (tractor.GetComponent<CarControl> ().enabled && tractor.GetComponent<CarSettings> ().enabled);
		Assert.False (harvester.GetComponent<CarControl> ().enabled || harvester.GetComponent<CarSettings> ().enabled);
		Assert.True (harvester.GetComponent<Rigidbody> ().isKinematic);
		Assert.Contains ("vehicle Harvester0 free", Example.Do ("ChangeVehicle 1"));
		Assert.Same (harvester, ParkingTrigger.PlayerCar);
	}

	[Fact]
	public void ChangeCameraTurnsOnTheOtherWithItsListener () {
		Start ("Level1");
		GameObject[] cameras = Example.gamePlay.cam_;
		Example.Do ("changeCamera 1");
		Assert.True (cameras [1].GetComponent<Camera> ().enabled && cameras [1].GetComponent<AudioListener> ().enabled);
		Assert.False (cameras [0].GetComponent<Camera> ().enabled || cameras [0].GetComponent<AudioListener> ().enabled);
	}

	[Fact]
	public void CoinsCountAndAddToTheScoreAndTheSavings () {
		Started ("Level3", "Coin=5");
		Example.Do ("coinCollect");
		Assert.Contains ("coins 2 |", Example.Do ("coinCollect"));
		Example.Do ("park");
		string done = Example.Do ("park");
		// Two coins raise the score from 6620 to 6640, 10 each, and add to the five saved: 5 + 2 =
		// 7.
		Assert.Contains ("Score : 6640 |", done);
		Assert.EndsWith ("Coin 7", done);
	}

	[Fact]
	public void TrolleyHangsAtTheHitchOnTheJoint () {
		Start ("Level1", "tractor=1");
		GameObject trolly = GameObject.Find ("trolly");
		Example.Do ("trolly");
		Assert.Same (Example.gamePlay.Players [0].transform, trolly.transform.parent);
		// Hangs 1.25 units behind the vehicle's origin.
		Assert.Equal (-1.25f, trolly.transform.localPosition.z);
		Assert.False (trolly.GetComponent<Rigidbody> ().isKinematic);
		Assert.Same (trolly.GetComponent<Rigidbody> (), Example.gamePlay.Players [0].GetComponent<CharacterJoint> ().connectedBody);
	}

	[Fact]
	public void CamerasFollowTheVehicleAndPauseResetsTheTrailingOne () {
		Start ("Level1");
		// PlayerCamera stands 5 up and 11 back, whichever vehicle is driven.
		Assert.Contains ("camera PlayerCamera (0.0, 5.0, -11.0) |", Example.Do ("wait 4.5"));
		Assert.Contains ("camera PlayerCamera (0.0, 5.0, -11.0) |", Example.Do ("cameraValueChange"));
		Example.Do ("startGame");
		Example.Do ("ChangeVehicle 0");
		Assert.Contains ("vehicle Tractor0 free | camera PlayerCamera (0.0, 5.0, -11.0) |", Example.Do ("wait 0.5"));
		Example.Do ("changeCamera 1");
		Example.Do ("Resume");
		// Every frame in Do lasts 0 s, so Lerp's t is 0 and the trailing camera stays behind
		// Tractor0's start at x 10. Moving the vehicle to (0, 0, 50) therefore gives an offset of
		// (10, 5, -61).
		Assert.Contains ("camera PlayerCameraATM (10.0, 5.0, -61.0) |", Example.Do ("move 0 50"));
		// Pause sets reset, so the trailing camera jumps to its place behind the vehicle.
		Assert.Contains ("camera PlayerCameraATM (0.0, 5.0, -11.0) |", Example.Do ("Pause"));
	}

	[Fact]
	public void DistanceToTheTargetShowsAndTheArrowHidesOnArrival () {
		Start ("Level1");
		Renderer arrow = Example.gamePlay.arrow.GetComponent<Renderer> ();
		// The target is at z 100: 50 units away shows 0.05, and 10 units away shows 0.01 with the
		// arrow hidden.
		Assert.Contains ("distance 0.05 |", Example.Do ("move 0 50"));
		Assert.True (arrow.enabled);
		Assert.Contains ("distance 0.01 |", Example.Do ("move 0 90"));
		Assert.False (arrow.enabled);
	}

	[Fact]
	public void EnemyDownShowsTheDueAreaAgain () {
		Started ("Level1");
		Example.Do ("park");
		Example.gamePlay.parkingArea [1].SetActive (false);
		Example.Do ("enemyDown");
		Assert.True (Example.gamePlay.parkingArea [1].activeSelf);
	}

	[Fact]
	public void VolumesComeFromThePrefs () {
		Assert.Contains ("volumes 0.8 0.5 |", Start ("Level1", "VolumeLevel=0.8", "SFXVolumeLevel=0.5"));
	}

	[Fact]
	public void WithNoAdLoadedTheGameGoesOn () {
		// Debug.Log writes to Console, so the log is caught here. The console is restored in
		// finally so that later output prints normally.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			Start ("Level1");
			Assert.Contains ("panels 8 |", Example.Do ("wait 4.5"));
		} finally {
			Console.SetOut (console);
		}
		// The ad stub fails every load, and the game must still reach panel 8.
		Assert.Contains ("HandleInterstitialFailedToLoad event received with message", log.ToString ());
		Assert.Contains ("Interstitial is not ready yet.", log.ToString ());
	}
}
