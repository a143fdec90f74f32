/*
 * Turns pushes into a decaying tilt of the visuals. AddForce rotates each push a quarter turn
 * about the up axis, scales it by speed and accumulates it. Smooth then eases the total toward
 * zero and applies it as Euler angles.
 */
using UnityEngine;

public class ShipRebound : MonoBehaviour {
	
	private Vector3 currentForce;
	private float speed = 3f;
	
	public Transform visuals;
	
	private float resistance;
	private bool debug;
	
	private void Smooth ()
	{
		if (debug)
		{
			AddForce(Vector3.right * Input.GetAxis("Horizontal") * 70 * Time.deltaTime);
			AddForce(Vector3.forward * Input.GetAxis("Vertical") * 70 * Time.deltaTime);
		}
		currentForce = Vector3.Slerp(currentForce, Vector3.zero, Time.deltaTime * speed);
		visuals.localRotation = Quaternion.Euler(currentForce);
	}
	
	public void AddForce (Vector3 force)
	{
		force = Quaternion.AngleAxis(90.0f, Vector3.up) * force * speed;
		
		currentForce += force;
		Smooth();
	}
}
