/*
 * Tracks whether the object is inside a SafeZone-tagged trigger; it counts as inside until the
 * first exit.
 */
using UnityEngine;

public class SafeZone : MonoBehaviour {
	
	[System.NonSerialized] public bool insideSafeZone = true;
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "SafeZone")
		{
			insideSafeZone = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "SafeZone")
		{
			insideSafeZone = false;
		}
	}
}
