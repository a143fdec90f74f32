/*
 * Holds one trail sample: its world point, its upward edge offset and its record time.
 */
using UnityEngine;

public class TrailSection
{
	public Vector3 point;
	public Vector3 upDir;
	public float time;
}
