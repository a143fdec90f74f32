/*
 * Each frame places the sails bone between normalPos and fullPos by speed over max speed; Lerp
 * clamps the ratio to 0–1.
 */
using UnityEngine;

public class ShipEyeCandy : MonoBehaviour {
	
	ShipMovement shipMovement;
	
	public Vector3 normalPos;
	public Vector3 fullPos;
	public Transform sailsBone;
	public Transform visualObject;
	
	float oldRatio;
	float oldAccelration;
	
	void Start () {
		shipMovement = gameObject.GetComponent<ShipMovement>();
	}
	
	void Update () {
		float ratio = shipMovement.speedByMaxSpeed;
		sailsBone.localPosition = Vector3.Lerp(normalPos, fullPos, ratio);
	}
}
