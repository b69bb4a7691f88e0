using UnityEngine;

public class ParkingTrigger : MonoBehaviour {

	public static GameObject PlayerCar;
	/// <summary>
	/// Shared by every area: an edge touched on one blocks parking in all.
	/// </summary>
	public static bool Isouter_topCollider;
	public static bool Isouter_ButtomCollider;
	public static bool Isouter_LeftCollider;
	public static bool Isouter_RightCollider;

	// Parked: the vehicle stands in the area and touches none of its four edges.
	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "Player" && !Isouter_topCollider && !Isouter_ButtomCollider && !Isouter_LeftCollider && !Isouter_RightCollider) {
			// Turned off first so this area is counted once.
			gameObject.SetActive (false);
			GamePlay gamePlay = (GamePlay)FindObjectOfType (typeof(GamePlay));
			gamePlay.StartCoroutine (gamePlay.playAnimation ());
			gamePlay.onNewTarget ();
		}
	}
}
