// The host's part, which Unity does in the game: a level's scene as its scene file holds it, the frames,
// and the player's input typed as commands, one a line. A line of state follows each command.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	public static GamePlay gamePlay;
	/// <summary>
	/// Order matters: the index of a name here is the index of that edge among a parking area's
	/// children, as Build makes them. A name not in the list gives -1, and GetChild then throws.
	/// </summary>
	static string[] edges = { "Top", "Buttom", "Left", "Right" };
	/// <summary>
	/// Filled by Build for each level scene and read by State; they belong to the last level built.
	/// </summary>
	static Text countdown, pText, coins, time, distance;
	static Image collision;
	static Camera map;
	static GameObject trolly;

	/// <summary>
	/// Prints the state once after loading, then once per non-blank input line, until input ends.
	/// </summary>
	static void Main (string[] args) {
		Console.WriteLine (Load (args));
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Console.WriteLine (Do (line));
			}
		}
	}

	// Loads a level (default Level1) after putting KEY=VALUE pairs into PlayerPrefs, as the menu scenes leave them.
	public static string Load (params string[] args) {
		// Build order: 0 MainMenu, 1 LevelSelection, then Level1 to Level20 at 2 to 21, so Level n
		// sits at index n + 1.
		Host.levels = new[] { "MainMenu", "LevelSelection" }.Concat (Enumerable.Range (1, 20).Select (n => "Level" + n)).ToArray ();
		// LoadLevel calls this for every scene load, including loads the game starts itself, such
		// as Retry or Next.
		Host.build = Build;
		string level = "Level1";
		foreach (string arg in args) {
			// An argument without '=' names the level, and the last one wins. A value is tried as
			// int, then float, then kept as a string: "Harvester=1" stores an int and
			// "VolumeLevel=0.8" a float.
			string[] pair = arg.Split ('=');
			if (pair.Length == 1) {
				level = arg;
			} else if (int.TryParse (pair [1], out int whole)) {
				PlayerPrefs.SetInt (pair [0], whole);
			} else if (float.TryParse (pair [1], out float number)) {
				PlayerPrefs.SetFloat (pair [0], number);
			} else {
				PlayerPrefs.SetString (pair [0], pair [1]);
			}
		}
		// The prefs are set before the load so that the scene's scripts read them in Start, which
		// the 0 s frame runs along with the first Update.
		Application.LoadLevel (level);
		Host.Frame (0);
		return State ();
	}

	// Carries out one typed command, runs one frame of 0 s, and tells the state.
	public static string Do (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words [0] == "wait") {
			// Runs round(seconds × 10) frames of 0.1 s, so "wait 4.5" gives 45 frames and "wait
			// 157" gives 1570.
			for (int i = 0; i < Math.Round (float.Parse (words [1]) * 10); i++) {
				Host.Frame (0.1f);
			}
		} else if (gamePlay == null) {
			Debug.Log ("No level is loaded.");
		} else {
			// CarNumber counts from 1.
			GameObject vehicle = gamePlay.Players [gamePlay.CarNumber - 1];
			// The first active area is the current target. When none is active, area is null and
			// park, touch and leave do nothing.
			GameObject area = gamePlay.parkingArea.FirstOrDefault (a => a.activeSelf);
			switch (words [0]) {
			case "esc":
				Host.Press (KeyCode.Escape);
				break;
			case "park":
				// Stands in for the physics trigger message, with the driven vehicle's collider as
				// the other collider.
				area?.SendMessage ("OnTriggerStay", vehicle.GetComponent<Collider> ());
				break;
			case "touch":
			case "leave":
				area?.transform.GetChild (Array.IndexOf (edges, words [1])).gameObject.SendMessage (words [0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", vehicle.GetComponent<Collider> ());
				break;
			case "move":
				vehicle.transform.position = new Vector3 (float.Parse (words [1]), 0, float.Parse (words [2]));
				break;
			case "trolly":
				gamePlay.gameObject.SendMessage ("connectTrolly", trolly);
				break;
			default:
				// Any other word is sent to GamePlay as a method name, with the optional second
				// word as an int argument, so "Camera2 2" calls Camera2(2). A non-integer argument
				// throws in int.Parse.
				gamePlay.gameObject.SendMessage (words [0], words.Length > 1 ? int.Parse (words [1]) : null);
				break;
			}
		}
		// A 0 s frame lets Update and coroutines react without advancing time. It also clears a
		// key press, which GetKeyDown reports only during this frame.
		Host.Frame (0);
		return State ();
	}

	/// <summary>
	/// The result is the scene name, followed only in level scenes by fields separated by " | ".
	/// </summary>
	static string State () {
		string state = Application.loadedLevelName;
		if (gamePlay == null) {
			return state;
		}
		GameObject vehicle = gamePlay.Players [gamePlay.CarNumber - 1];
		GameObject camera = gamePlay.cam_.First (c => c.GetComponent<Camera> ().enabled);
		// Four texts share this name. Find returns only one on an active panel, so the shown
		// result's score is reported.
		GameObject score = GameObject.Find ("score_txt");
		// Lists the indexes of the active panels among the ten.
		state += " | panels " + string.Join (",", Enumerable.Range (0, 10).Where (i => gamePlay.UI [i].activeSelf));
		state += gamePlay.UI [6].activeSelf ? " | countdown " + countdown.text : "";
		state += " | timeScale " + Time.timeScale + " | P_txt " + pText.text + " | time " + time.text + " | coins " + coins.text + " | distance " + distance.text;
		state += score == null ? "" : " | " + score.GetComponent<Text> ().text;
		state += " | collision " + (collision.enabled ? "on" : "off");
		state += " | vehicle " + vehicle.name + (vehicle.GetComponent<Rigidbody> ().isKinematic ? " held" : " free");
		// Reports the first enabled camera's offset from the vehicle. First throws if no camera is
		// enabled.
		state += " | camera " + camera.name + " " + (camera.transform.position - vehicle.transform.position);
		state += " | map " + (map.enabled ? "on " : "off ") + map.orthographicSize;
		state += " | trolly " + (trolly.transform.parent == null ? "free" : "on " + trolly.transform.parent.gameObject.name);
		state += " | volumes " + MasterAudio.PlaylistMasterVolume + " " + MasterAudio.MasterVolumeLevel;
		return state + " | LevelCompleted " + PlayerPrefs.GetInt ("LevelCompleted") + " TotalScore " + PlayerPrefs.GetInt ("TotalScore") + " Coin " + PlayerPrefs.GetInt ("Coin");
	}

	/// <summary>
	/// The new object is registered with the host by its constructor. A parent is set afterwards,
	/// keeping the object's world position at the origin.
	/// </summary>
	static GameObject New (string name, GameObject parent) {
		GameObject made = new GameObject (name);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	static Text NewText (string name, GameObject parent) { return New (name, parent).AddComponent<Text> (); }

	/// <summary>
	/// The "Player" tag is what ParkingTrigger checks.
	/// </summary>
	static GameObject Vehicle (string name, float x) {
		GameObject vehicle = New (name, null);
		vehicle.tag = "Player";
		vehicle.transform.position = new Vector3 (x, 0, 0);
		vehicle.AddComponent<Rigidbody> ();
		vehicle.AddComponent<CharacterJoint> ();
		vehicle.AddComponent<Collider> ();
		vehicle.AddComponent<CarControl> ();
		vehicle.AddComponent<CarSettings> ();
		return vehicle;
	}

	// A level's scene: the GamePlay object with its public fields filled, and the objects it finds by name.
	static void Build (string scene) {
		// Reset first so that menu scenes leave it null. Index 0 or 1 is a menu, and an unknown
		// name gives -1.
		gamePlay = null;
		if (Array.IndexOf (Host.levels, scene) < 2) {
			return;
		}
		gamePlay = New ("GamePlay", null).AddComponent<GamePlay> ();
		gamePlay.UI = Enumerable.Range (0, 10).Select (i => New ("Panel" + i, null)).ToArray ();
		// Panel 6 holds the countdown and panel 7 the HUD. The score texts go on panels 0, 1, 2
		// and 4.
		countdown = NewText ("countdown_txt", gamePlay.UI [6]);
		foreach (int result in new[] { 0, 1, 2, 4 }) {
			NewText ("score_txt", gamePlay.UI [result]);
		}
		GameObject hud = gamePlay.UI [7];
		pText = NewText ("P_txt", hud);
		coins = NewText ("coin_txt", hud);
		collision = New ("CollisionSprite", hud).AddComponent<Image> ();
		time = NewText ("time_txt", hud);
		// timer writes its text through GetComponent<Text> on this object, so it must sit here.
		time.gameObject.AddComponent<timer> ();
		GameObject distanceGroup = New ("Distance", hud);
		distance = NewText ("Distance_mesh", distanceGroup);
		New ("Distance_icon", distanceGroup);
		NewText ("km_txt", distanceGroup);
		GameObject cameraMini = New ("CameraMini", hud);
		cameraMini.AddComponent<Image> ();
		New ("map_view", cameraMini);
		New ("bg", cameraMini).AddComponent<Image> ();
		New ("layout", cameraMini).AddComponent<Image> ();
		map = New ("Map Camera", null).AddComponent<Camera> ();
		// cam_[0] gets PlayerCamera and cam_[1] gets PlayerCameraATM; each aims at the GamePlay
		// object.
		gamePlay.cam_ = new[] { New ("PlayerCamera", null), New ("PlayerCameraATM", null) };
		foreach (GameObject camera in gamePlay.cam_) {
			camera.AddComponent<Camera> ();
			camera.AddComponent<AudioListener> ();
		}
		gamePlay.cam_ [0].AddComponent<PlayerCamera> ().target = gamePlay.transform;
		gamePlay.cam_ [1].AddComponent<PlayerCameraATM> ().target = gamePlay.transform;
		gamePlay.parkingArea = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			GameObject area = gamePlay.parkingArea [i] = New ("ParkingArea" + i, null);
			area.AddComponent<ParkingTrigger> ();
			// Children are added in the same order as edges, which makes the names usable as
			// indexes.
			New ("Top", area).AddComponent<Parking_Top> ();
			New ("Buttom", area).AddComponent<Parking_Buttom> ();
			New ("Left", area).AddComponent<Parking_Left> ();
			New ("Right", area).AddComponent<Parking_Right> ();
		}
		// The harvesters stand at x 0 and the tractors at x 10.
		gamePlay.Harvester = new[] { Vehicle ("Harvester0", 0), Vehicle ("Harvester1", 0) };
		gamePlay.Tractore = new[] { Vehicle ("Tractor0", 10), Vehicle ("Tractor1", 10) };
		gamePlay.arrow = New ("arrow", gamePlay.gameObject);
		gamePlay.arrow.AddComponent<Renderer> ();
		gamePlay.shadow = New ("shadow", null);
		gamePlay.shadow.SetActive (false);
		gamePlay.FollowArrow = new[] { New ("FollowTarget0", null), New ("FollowTarget1", null), New ("FollowTarget2", null) };
		// The target 100 units ahead along z that the distance readout measures against.
		gamePlay.FollowArrow [0].transform.position = new Vector3 (0, 0, 100);
		trolly = New ("trolly", null);
		// The trolly stays kinematic until connectTrolly attaches it.
		trolly.AddComponent<Rigidbody> ().isKinematic = true;
	}
}
