/*
 * Sets ParkingTrigger.Isouter_RightCollider while an object tagged Player is inside this trigger
 * and clears it when that object leaves.
 */
using UnityEngine;

public class Parking_Right : MonoBehaviour {

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_RightCollider = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_RightCollider = false;
        }
    }
}
