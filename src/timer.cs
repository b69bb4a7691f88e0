using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour {

	public static int currentLevel;
	public static float timeLeft;

	// Runs while the HUD shows: counts the level's time down, and calls time up once when it runs out.
	void Update () {
		// At zero the count stops, so Timeup is called once per run-out.
		if (timeLeft <= 0) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			GamePlay gamePlay = (GamePlay)FindObjectOfType (typeof(GamePlay));
			gamePlay.Timeup ();
		}
		int seconds = (int)timeLeft;
		// 156 s shows as 2:36.
		GetComponent<Text> ().text = seconds / 60 + ":" + (seconds % 60).ToString ("00");
	}
}
