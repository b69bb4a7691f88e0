/*
 * Runs one level of a Unity vehicle parking game. Start resets the shared static flags and starts
 * Initialize, which keeps the saved harvester and tractor, sets the camera and timer, shows the
 * first parking area, counts down, and then freezes the vehicle until startGame. During play,
 * Update points an arrow at the FollowArrow target and shows its distance. playAnimation,
 * collisioneffect and Timeup lead to LeveComplete, levelFailed or the time-up panel, and each of
 * these adds the run's score and coins to PlayerPrefs. Panels change only through SetActiveItem,
 * and lastUi records which panel to restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;



public class GamePlay : MonoBehaviour {

	/// <summary>
	/// cam_[0] and cam_[1] are the two views that changeCamera alternates between, so every entry
	/// needs a Camera and an AudioListener.
	/// </summary>
	public GameObject[] cam_;
	/// <summary>
	/// Panels are indexed by number and switched through SetActiveItem: 6 is the countdown, 8 shows
	/// before start, 5 with 7 shows in play, 3 on pause, 0, 1, 2 and 4 at level end, and 9 on
	/// Escape.
	/// </summary>
	public GameObject[] UI;
	/// <summary>
	/// Parking areas are visited in array order, and the one at totalParking - ParkingAreaLeft is
	/// the current target.
	/// </summary>
	public GameObject[] parkingArea;
	/// <summary>
	/// DeleteUnusedItem puts the kept harvester in slot 0 and the kept tractor in slot 1, and
	/// CarNumber - 1 indexes the vehicle being driven.
	/// </summary>
	public GameObject[] Players;
	public GameObject[] Tractore;
	public GameObject[] Harvester;
	public GameObject arrow;
	public GameObject shadow;
	public GameObject[] FollowArrow;
	MonoBehaviour carControl;
	MonoBehaviour carSetting;
	CharacterJoint trollyJoint;
	CharacterJoint trollyJoint2;
	private Image CollisionSprite;
	private Text TargetText;
	private Text PText;
	private Text Distance_Text;
	private string levelname;
	int[] tempObj;
	public int CarNumber;
	/// <summary>
	/// Tractor choice read from PlayerPrefs; it also indexes trollyPostion, so it must be 0 to 2.
	/// </summary>
	int TNum;
	int CNum;
	int currentlevel;
	int totalParking, totalParked;
	int life;
	int lastUi;
	public bool takeLoad;
	bool vehicleInMotion;
	/// <summary>
	/// Static so other scripts can read it. The end paths clear it, and LeveComplete returns early
	/// when it is false, so a level completes only once.
	/// </summary>
	public static bool GameStart;
	bool tembBool;
	int totalCoin;
	private bool sceneLoaded;
	public static float heightLimit;
	bool miniCamera;
	public static float totalContainer;
	public static float totalObject;
	/// <summary>
	/// Parking areas still to reach; it starts at parkingArea.Length and playAnimation decrements
	/// it.
	/// </summary>
	public static int ParkingAreaLeft;
	GameObject closest;
	public static GameObject respawnObject;
	public static GameObject objContainer;
	public static GameObject parkingBG;
	GameObject player;
	Material skyBoxMaterial;
	public static bool harvesting;
	/// <summary>
	/// Indexes FollowArrow and the rows of cameraP, and Start resets it to 0.
	/// </summary>
	public static int levelDone;
	bool camA =true;
	PlayerCameraATM _PlayerCameraATM; PlayerCamera _PlayerCamera;
	BannerView bannerView;
	string admobid;
	/// <summary>
	/// Camera distance and height pairs, with one row per vehicle or per levelDone value.
	/// </summary>
	float[,] cameraP = { { 11f, 5f }, { 6f, 3f }, { 11f, 5f }};

	/// <summary>
	/// Local offset of the trailer behind the tractor, one entry per tractor choice TNum.
	/// </summary>
	Vector3[] trollyPostion = {	new Vector3 (0f, 0.248f,-1.42f), 
								new Vector3 (0f, 0.248f,-1.25f), 
								new Vector3 (0f, 0.248f, -1.16f)};
	/// <summary>
	/// Base seconds per level: the row is CarNumber - 1 and the column is the level number - 1,
	/// covering 20 levels; loadGameAssets multiplies the value by 1.2.
	/// </summary>
	int[,] levelTimer = {
		{120,130,130,190,180,220,210,260,250,230,340,350,350,390,420,350,350,310,370,405},
		{70,85,130,140,170,170,220,260,240,240,260,290,330,150,370,480,420,420,490,490}
	};

	// Use this for initialization
	void Start () {
		// Loads an ad early so that ShowInterstitial at the end of the countdown can find one
		// ready.
		RequestInterstitial ();
		harvesting = false;
		GameStart = false;
		miniCamera = false;
		// Restores normal time in case the previous scene was left while paused.
		Time.timeScale = 1f;
		camA = false;
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");
		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXVolumeLevel");
		Players = new GameObject[2];
		// miniCamera is still false here, so this call dims the minimap and disables the map
		// camera.
		Camera2 (1);
		sceneLoaded = false;
		levelDone = 0;
		StartCoroutine (Initialize ()); 

	}

	/// <summary>
	/// The order matters: loadCar fills Players and CarNumber, loadGameAssets needs CarNumber and
	/// assigns PText, and loadConfigure then writes to PText through onNewTarget.
	/// </summary>
	IEnumerator Initialize(){
		loadCar ();
		loadGameAssets ();
		loadConfigure ();
		changeCamera (1);
		tempObj = new int[]{ 6 };
		SetActiveItem (tempObj);
		lastUi = 6;
		yield return new WaitForSeconds (0.01f);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "3";

		// Each one-second wait advances the countdown text from 3 to 2, 1 and GO.
		yield return new WaitForSeconds (1f);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "2";

		yield return new WaitForSeconds (1f);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1";

		yield return new WaitForSeconds (1f);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "GO!";

		yield return new WaitForSeconds (1f);
		// Freezes the driven vehicle until startGame clears isKinematic again.
		Players [CarNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
		ShowInterstitial ();
		tempObj = new int[]{ 8 };
		SetActiveItem (tempObj);
		lastUi = 8;
		// Requests a fresh interstitial to replace the one just shown.
		RequestInterstitial ();
	}

	/// <summary>
	/// Shows the in-play panels 5 and 7 and unfreezes the vehicle; it also sets sceneLoaded, which
	/// Escape needs before it can open panel 9.
	/// </summary>
	public void startGame(){
		GameStart = true;
		tempObj = new int[]{ 5,7 };
		SetActiveItem (tempObj);
		lastUi = 7;
		Players [CarNumber - 1].GetComponent<Rigidbody>().isKinematic = false;
		sceneLoaded = true;
	}
		
	/// <summary>
	/// Parents the trailer to the driven vehicle at the offset for this tractor choice, makes it
	/// physical again and links it through the vehicle's CharacterJoint, so that vehicle must carry
	/// one.
	/// </summary>
	public void connectTrolly(GameObject Trolly){
			Trolly.transform.parent = Players [CarNumber - 1].transform;
			Trolly.GetComponent<Rigidbody>().isKinematic = false;
			Trolly.transform.localPosition = trollyPostion [TNum];
			Trolly.transform.localEulerAngles = new Vector3 (0, 0, 0);
			Rigidbody tRigidbody = Trolly.GetComponent<Rigidbody> ();
			trollyJoint = Players [CarNumber - 1].GetComponent<CharacterJoint> ();
			trollyJoint.connectedBody = tRigidbody;

	}
		
	/// <summary>
	/// Counts coins for this run only; the end paths add totalCoin to the saved Coin total.
	/// </summary>
	public void coinCollect(){
		totalCoin++;
		Text  coin_text= GameObject.Find ("coin_txt").GetComponent<Text> ();
		coin_text.text = totalCoin + "";
	}

	/// <summary>
	/// Keeps the saved harvester in Players[0] and the saved tractor in Players[1], and destroys
	/// the other models. The harvester starts as the driven vehicle and also becomes
	/// FollowArrow[2], the target used when levelDone is 2.
	/// </summary>
	public void loadCar(){
		
		CNum = PlayerPrefs.GetInt ("Harvester");
		TNum = PlayerPrefs.GetInt ("tractor");
		Debug.Log ("CNum " + CNum + " \n TNum " + TNum);

			CarNumber = 1;
			DeleteUnusedItem (Harvester, CNum, 0);
			DeleteUnusedItem (Tractore, TNum, 1);

		FollowArrow[2] = Players[0];
		GameStart = true;
	}

	public void loadGameAssets()
	{
		// The static camera defaults come from the cameraP row for the driven vehicle.
		PlayerCameraATM._distance = cameraP [CarNumber - 1, 0];
		PlayerCameraATM._height = cameraP [CarNumber - 1, 1];
		PlayerCamera._distance = cameraP [CarNumber - 1, 0];
		PlayerCamera._height = cameraP [CarNumber - 1, 1];

		string scenename = Application.loadedLevelName;
		// The level number is the text after the first lowercase l: "Level7" splits into "Leve"
		// and "7", giving 7. A scene name without an l followed by a number throws here.
		string[] words = scenename.Split ('l');
		currentlevel = int.Parse (words [1]);
		timer.currentLevel = currentlevel;
		// Example: CarNumber 1 on level 3 gives 130 * 1.2 = 156 seconds, and the int cast drops
		// any fraction.
		float timeleft = levelTimer [CarNumber - 1, currentlevel-1] *1.2f;
		timer.timeLeft = (int)timeleft;

		CollisionSprite = GameObject.Find ("CollisionSprite").GetComponent < Image>();
		CollisionSprite.enabled = false;

		for (int i = 0; i < parkingArea.Length; i++) {
			if (CarNumber == 1) {
				arrow.transform.localPosition = new Vector3(0,4,0);
			}
			if (CarNumber == 2) {
				arrow.transform.localPosition = new Vector3(0,4,0);
			}

			// The container is chosen by vehicle, so totalObject counts the children of
			// parkingArea[CarNumber - 1].
			objContainer = parkingArea [CarNumber - 1];

			totalObject = objContainer.transform.childCount;
		}
		// Three collisions end the level through collisioneffect.
		life = 3;

		PText = GameObject.Find ("P_txt").GetComponent < Text>();
		PText.resizeTextMaxSize = 20;
		Distance_Text = GameObject.Find ("Distance_mesh").GetComponent<Text> ();
		Distance_Text.fontSize = 20;
		Distance_Text.resizeTextForBestFit = true;
		Distance_Text.resizeTextMaxSize = 20;
		Distance_Text.horizontalOverflow = HorizontalWrapMode.Overflow;
		Distance_Text.transform.parent.gameObject.transform.GetChild (2).gameObject.GetComponent<Text> ().text = " km";

		shadow.SetActive (true);
	}

	/// <summary>
	/// Applies the cameraP row for levelDone to the camera instances found in the scene, so both
	/// camera types must be present.
	/// </summary>
	public void cameraValueChange()
	{
		_PlayerCameraATM = (PlayerCameraATM)FindObjectOfType(typeof(PlayerCameraATM));
		_PlayerCamera = (PlayerCamera)FindObjectOfType(typeof(PlayerCamera));
		_PlayerCameraATM.distance = cameraP [levelDone, 0];
		_PlayerCameraATM.height = cameraP [levelDone, 1];

		_PlayerCamera.distance = cameraP [levelDone, 0];
		_PlayerCamera.height = cameraP [levelDone, 1];
	}

	public void loadConfigure(){
		totalParking = parkingArea.Length;
		ParkingAreaLeft = (totalParking / 1);
		// onNewTarget shows the first parking area and fills the P_txt label.
		onNewTarget ();

	}

	/// <summary>
	/// Undoes the Escape panel: it resumes time and restores the last panel, adding panel 5 back
	/// when the last one was the in-play panel 7.
	/// </summary>
	public void warning_cancel(){
		Time.timeScale = 1f;
		if (lastUi == 7) {
			tempObj = new int[]{ 5 ,7};
			SetActiveItem (tempObj);
		} else {
			tempObj = new int[]{ lastUi };
			SetActiveItem (tempObj);
		}
	}

	public void Quit_app(){
		Time.timeScale = 1f;
        Application.LoadLevel("LevelSelection");
	}

	/// <summary>
	/// Hides every parking area and shows only the current one; for example, 4 areas with 3 left
	/// shows index 1. Once none are left it returns without any change.
	/// </summary>
	public void onNewTarget(){
		if (ParkingAreaLeft == 0) {
			return;
		}

		for (int i = 0; i < totalParking; i++) {
			parkingArea [i].SetActive(false);
			tembBool = !tembBool;
		}	
		parkingArea [totalParking - ParkingAreaLeft].SetActive(true);
		// The label shows lives and then areas left, e.g. "3 / F : 4".
		PText.text = life +" / F : "+ ParkingAreaLeft;
	}

	/// <summary>
	/// Shows the current parking area again without hiding the others.
	/// </summary>
	public void enemyDown(){
		if (ParkingAreaLeft > 0) {
			Debug.Log (totalParking-ParkingAreaLeft);
			parkingArea [totalParking - ParkingAreaLeft].SetActive(true);
		}
	}

	/// <summary>
	/// Run as a coroutine: it takes a life, flashes the collision image for 1.5 seconds and fails
	/// the level when lives reach zero. The wait uses scaled time, so it stalls while paused.
	/// </summary>
	public IEnumerator collisioneffect(){
		life -= 1;
		PText.text = life +" / F : "+ ParkingAreaLeft;
		CollisionSprite.enabled = true;
		yield return new WaitForSeconds (1.5f);
		CollisionSprite.enabled = false;

		if (life <= 0) {
			levelFailed ();
		}
	}

	/// <summary>
	/// Only logs the collider's name.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		Debug.Log(collider.gameObject.name);
		if (collider.gameObject.tag == "Container") {
			
			Debug.Log(collider.gameObject.name);
		}
	}

	/// <summary>
	/// Deactivates every panel and then reactivates those whose index is listed. An empty array
	/// hides them all, and indexes outside UI are ignored.
	/// </summary>
	public void SetActiveItem(int[] obj){
		for (int i = 0; i < UI.Length; i++) {
			UI [i].SetActive (false);
			for (int j = 0; j < obj.Length; j++) {
				if (obj [j] == i) {
					UI [i].SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Keeps the element at index carN in Players[pos] and destroys all the others. If carN matches
	/// no index, everything is destroyed and Players[pos] keeps its old value.
	/// </summary>
	public void DeleteUnusedItem(GameObject[] obj,int carN, int pos){
		int i=0;
		foreach(GameObject work in obj)
		{
			if (i == carN) {
				Players [pos] = obj [i];
			} else {
				Destroy(work);
			}
			i++;
		}
	}

	/// <summary>
	/// Freezes time and stops the camera from following velocity; Resume reverses both and shows
	/// the in-play panels again.
	/// </summary>
	public void Pause(){
		ShowInterstitial ();
		Debug.Log ("Pause");
		PlayerCameraATM.reset = true;
		PlayerCameraATM.followVelocity = false;
		Time.timeScale = 0f;
		tempObj = new int[]{ 3 };
		SetActiveItem (tempObj);
		lastUi = 3;
	}

	public void Resume(){
		PlayerCameraATM.reset = true;
		PlayerCameraATM.followVelocity = true;
		Debug.Log ("Resume");
		Time.timeScale = 1f;
		tempObj = new int[]{ 5 ,7};
		SetActiveItem (tempObj);
		lastUi = 7;
		RequestInterstitial ();
	}

	/// <summary>
	/// Loads the next scene by build index, so the levels must sit in order in the build settings.
	/// </summary>
	public void Next(){
		Debug.Log ("Next");
		int currentlvl = Application.loadedLevel;
		Application.LoadLevel (currentlvl + 1);
	}

	public void Retry(){
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevelName);
		Debug.Log ("Retry");
	}

	public void Level(){
		Debug.Log ("Level");
		Time.timeScale = 1f;
		Application.LoadLevel("LevelSelection");
	}

	public void Menu(){
		Debug.Log ("Menu");
		Time.timeScale = 1f;
        Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// con 1 switches the minimap between dimmed with the map camera off and opaque with it on. con
	/// 2 and con 3 zoom out and in by 2, but only while miniCamera is false. Example: size 15 can
	/// grow to 17 and no further, and size 5 can shrink to 3.
	/// </summary>
	public void Camera2(int con){
		Image cameraMini = GameObject.Find ("CameraMini").GetComponent<Image> ();
		Camera miniCam =  GameObject.Find ("Map Camera").GetComponent<Camera>();
		Image bg;
		Image layout;
		if (con == 1) {
			if (!miniCamera) {
				cameraMini.color = new Color32 (255, 255, 255,40);
				bg  = cameraMini.transform.GetChild (1).GetComponent<Image> ();
				bg.color = new Color32 (255, 255, 255,40);
				layout = cameraMini.transform.GetChild (2).GetComponent<Image> ();
				layout.color = new Color32 (255, 255, 255,40);
				miniCam.enabled = false;
				miniCamera = !miniCamera;
			} else {
				bg  = cameraMini.transform.GetChild (1).GetComponent<Image> ();
				bg.color = new Color32 (255, 255, 255, 255);
				layout = cameraMini.transform.GetChild (2).GetComponent<Image> ();
				layout.color = new Color32 (255, 255, 255, 255);
				cameraMini.color =new Color32 (255, 255, 255,255);
				miniCam.enabled = true;
				miniCamera = !miniCamera;
			}
		}
		if (con == 2 && !miniCamera) {
			if (miniCam.orthographicSize <= 15) {
				miniCam.orthographicSize += 2;
			}
		}else if (con == 3 && !miniCamera) {
			if (miniCam.orthographicSize >= 5) {
				miniCam.orthographicSize -= 2;
			}
		}
	}

	/// <summary>
	/// car 0 swaps between the two vehicles; any other value is the 1-based slot to drive. The
	/// chosen vehicle gets CarControl, CarSettings and physics, the other is frozen, and
	/// ParkingTrigger.PlayerCar follows the choice.
	/// </summary>
	public void ChangeVehicle(int car){
			foreach (GameObject CarPlayer in Players) {
			carControl = CarPlayer.GetComponent ("CarControl") as MonoBehaviour;
			carSetting = CarPlayer.GetComponent ("CarSettings") as MonoBehaviour;
			// After the first pass car is no longer 0, so the swap is worked out only once.
			if (car == 0) {
				if (CarNumber == 1) {
					car = 2;
				} else {
					car = 1;
				}
			}
			CarNumber = car;
			
			if ((car - 1) == (System.Array.IndexOf(Players, CarPlayer))) {
				carControl.enabled = true;
				carSetting.enabled = true;
				CarPlayer.GetComponent<Rigidbody> ().isKinematic = false;
			} else {
				carControl.enabled = false;
				carSetting.enabled = false;
				CarPlayer.GetComponent<Rigidbody> ().isKinematic = true;

			}
		}
		ParkingTrigger.PlayerCar = Players[CarNumber-1];
	}


	public void LeveComplete(){

		if (GameStart == false) {
			return;
		}
		GameStart = false;
		Players [CarNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
		int prevLevel = PlayerPrefs.GetInt ("LevelCompleted");
		// Only raises the saved progress, and only for levels below 20.
		if ((currentlevel > prevLevel) && (currentlevel < 20)) {
			PlayerPrefs.SetInt ("LevelCompleted", currentlevel);
		}
		if (Application.loadedLevelName == "Level20") {
			tempObj = new int[] { 2 };
			SetActiveItem (tempObj);
			lastUi = 2;
		} else {
			tempObj = new int[]{ 0 };
			lastUi = 0;
			SetActiveItem (tempObj);
		}
		ShowInterstitial();
		// Example: 3 areas parked, 2 lives, 40 seconds left and 5 coins give 3000 + 1000 + 800 +
		// 50 = 4850.
		int totalScore = (totalParked * 1000) + (life*500) + ((int)timer.timeLeft*20)+(totalCoin*10);
		int Score = PlayerPrefs.GetInt ("TotalScore") + totalScore;
		PlayerPrefs.SetInt ("TotalScore", Score);
		Text score = GameObject.Find ("score_txt").GetComponent < Text>();
		score.transform.localScale = new Vector2 (0.85f, 0.85f);
		score.text = "Score : " + totalScore;
		int totalcoin = PlayerPrefs.GetInt ("Coin") + totalCoin;
		PlayerPrefs.SetInt ("Coin", totalcoin);

	}

	/// <summary>
	/// Run when an area is reached: it counts the area and updates the label. When none are left,
	/// it completes the level, or fails it if no lives remain. The half-second wait comes after
	/// that check.
	/// </summary>
	public IEnumerator playAnimation(){
		ParkingAreaLeft--;
		totalParked++;
		Debug.Log (ParkingAreaLeft+" ParkingAreaLeft");
		PText.text = life + " / F : "+ ParkingAreaLeft;
		if (ParkingAreaLeft <= 0) {
			if (life <= 0) {
				Debug.Log ("levelFaild");
				levelFailed ();
			} else {
				Debug.Log ("LeveComplete");
				LeveComplete ();
			}
		} 
		yield return new WaitForSeconds (.5f);

	}

	public void Timeup(){
		ShowInterstitial();
		Players [CarNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
		GameStart = false;
		tempObj = new int[]{ 4 };
		lastUi = 4;
		SetActiveItem (tempObj);
		Text score = GameObject.Find ("score_txt").GetComponent < Text>();
		score.resizeTextMaxSize = 15;
		// Time-up and failure score only the parked areas at 1000 each, with no life, time or coin
		// bonus, but they still bank the coins.
		int totalScore = (totalParked * 1000);
		int Score = PlayerPrefs.GetInt ("TotalScore") + totalScore;
		PlayerPrefs.SetInt ("TotalScore", Score);
		score.transform.localScale = new Vector2 (0.85f, 0.85f);
		score.text = "Score : " + totalScore;
		int totalcoin = PlayerPrefs.GetInt ("Coin") + totalCoin;
		PlayerPrefs.SetInt ("Coin", totalcoin);
	}

	public void levelFailed(){
		ShowInterstitial();
		GameStart = false;
		tempObj = new int[]{ 1 };
		lastUi = 1;
		SetActiveItem (tempObj);
		Players [CarNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
		Text score = GameObject.Find ("score_txt").GetComponent < Text>();
		score.resizeTextMaxSize = 15;
		if(life <=0){
			life = 0;
		}
		int totalScore = (totalParked * 1000);
		score.transform.localScale = new Vector2 (0.85f, 0.85f);
		score.text = "Score : "+totalScore;
		int Score = PlayerPrefs.GetInt ("TotalScore") + totalScore;
		PlayerPrefs.SetInt ("TotalScore", Score);
		int totalcoin = PlayerPrefs.GetInt ("Coin") + totalCoin;
		PlayerPrefs.SetInt ("Coin", totalcoin);
	}

	/// <summary>
	/// Disables every camera and listener, then enables cam_[1] when camA is true and cam_[0]
	/// otherwise, and flips camA. Start sets camA to false, so the first call shows cam_[0], and
	/// one listener stays active.
	/// </summary>
	public void changeCamera(int mode){
		for (int i = 0; i < cam_.Length; i++) {
			cam_[i].GetComponent<Camera>().farClipPlane = 350;
			cam_[i].GetComponent<Camera>().enabled = false;
			cam_ [i].GetComponent<AudioListener> ().enabled = false;
		}

		if (camA) {
			cam_[1].GetComponent<Camera>().enabled = true;
			cam_ [1].GetComponent<AudioListener> ().enabled = true;
		} else {
			cam_[0].GetComponent<Camera>().enabled = true;
			cam_ [0].GetComponent<AudioListener> ().enabled = true;
		}
		camA = !camA;
	}
    #region Google Mobile Ads
    //Google Mobile Ads
    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    InterstitialAd interstitial;
    private void RequestInterstitial()
    {
		// Reads the Admob pref that ShowInterstitial flips, then creates a new interstitial and
		// starts loading it, replacing the previous reference.
		admobid = PlayerPrefs.GetString ("Admob");
		string adUnitId = "ca-app-pub-0000000000000000/1111111111";
		if (admobid == "SG") {
			adUnitId = "ca-app-pub-0000000000000000/1111111111";
		} else {
			adUnitId = "ca-app-pub-0000000000000000/1111111111";
		}
        interstitial = new InterstitialAd(adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// Builds the request used by both the banner and the interstitial loads, registering test
    /// devices and fixed targeting values.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    private void ShowInterstitial()
    {
        // Shows the ad only when it has loaded, and each shown ad flips the Admob pref between
        // "SG" and "Testing"; otherwise it just logs.
        if (interstitial.IsLoaded())
        {
			if (admobid == "SG") {
				PlayerPrefs.SetString ("Admob", "Testing");
			} else {
				PlayerPrefs.SetString ("Admob", "SG");
			}
            interstitial.Show();

        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    /// <summary>
    /// These handlers only log, and gameplay does not wait on any of them.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    //End Google Mobile Ad
    #endregion
    // Update is called once per frame
    void Update () {

		// While areas remain and play is on, points the arrow at the levelDone target, shows the
		// distance, and moves this object onto the driven vehicle.
		if ((totalParking-ParkingAreaLeft) < parkingArea.Length && GameStart) {
			Vector3 displacement = (Players [CarNumber - 1].transform.position) - FollowArrow [levelDone].transform.position;
			// Distance in km to two places: 1234 units gives 1.234, then 123.4 rounds to 123,
			// which is shown as 1.23.
			float dist = Mathf.Round(displacement.magnitude / 1000 * 100) / 100;
			arrow.transform.LookAt (FollowArrow [levelDone].transform);
			// The arrow hides once the rounded distance is 0.01 or less, for example at 12 units
			// away.
			if (dist <= 0.01f) {
				arrow.transform.GetComponent<Renderer> ().enabled = false;
			} else {
				arrow.transform.GetComponent<Renderer> ().enabled = true;
			}
			Distance_Text.text = dist + "";

			transform.rotation = Players [CarNumber - 1].transform.rotation;
			transform.position = Players [CarNumber - 1].transform.position;
			// Reparenting every frame keeps this object on whichever vehicle CarNumber names.
			transform.transform.parent = Players [CarNumber - 1].transform;
		}


		// Escape opens panel 9 and freezes time only after startGame has run, and warning_cancel
		// undoes it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (sceneLoaded) {
				tempObj = new int[]{ 9 };
				SetActiveItem (tempObj);
				Time.timeScale = 0f;
			}
		}


	}
}
