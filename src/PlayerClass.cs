/*
 * A plain record holding a network view ID, a kill count and a last target position.
 */
using UnityEngine;

public class PlayerClass
{
	public NetworkViewID viewID;
	public int kills;
	public Vector3 lastTarget;
}
