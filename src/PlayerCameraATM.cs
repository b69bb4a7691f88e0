using UnityEngine;

public class PlayerCameraATM : MonoBehaviour {

	public static float _distance;
	public static float _height;
	public static bool reset;
	public static bool followVelocity;
	public Transform target;

	public float distance { get { return _distance; } set { _distance = value; } }
	public float height { get { return _height; } set { _height = value; } }

	// With followVelocity it eases toward its place behind the target, so it trails the vehicle's motion;
	// without it, or on reset, it stands there at once.
	void LateUpdate () {
		Vector3 place = target.position + new Vector3 (0, height, -distance);
		if (followVelocity && !reset) {
			// At 0.1 s frames t is 0.3; a frame of 1/3 s or more reaches the place at once, as
			// Lerp clamps t.
			transform.position = Vector3.Lerp (transform.position, place, 3f * Time.deltaTime);
		} else {
			transform.position = place;
		}
		// A reset snaps for one frame only.
		reset = false;
		transform.LookAt (target);
	}
}
