using UnityEngine;

public class PlayerCamera : MonoBehaviour {

	/// <summary>
	/// Static: every PlayerCamera shares one distance and height through these properties.
	/// </summary>
	public static float _distance;
	public static float _height;
	public Transform target;

	public float distance { get { return _distance; } set { _distance = value; } }
	public float height { get { return _height; } set { _height = value; } }

	// Stands height above and distance behind the target, looking at it.
	void LateUpdate () {
		transform.position = target.position + new Vector3 (0, height, -distance);
		transform.LookAt (target);
	}
}
