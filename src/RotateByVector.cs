/*
 * Spins the object each frame by rotation degrees per second about each axis.
 */
using UnityEngine;

public class RotateByVector : MonoBehaviour
{
	public Vector3 rotation;

	void Update ()
	{
		transform.Rotate(rotation * Time.deltaTime);
	}
}
