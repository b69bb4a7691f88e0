/*
 * Sets ParkingTrigger.Isouter_topCollider while an object tagged Player is inside this trigger and
 * clears it when that object leaves.
 */
using UnityEngine;

public class Parking_Top : MonoBehaviour {


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_topCollider = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_topCollider = false;
        }
    }




}
