using UnityEngine;
using System.Collections.Generic;

public class NetworkManager : MonoBehaviour
{
	public List<PlayerClass> players = new List<PlayerClass>();

	public PlayerClass FindPlayerClass (NetworkViewID viewID)
	{
		return players.Find(player => player.viewID == viewID);
	}

	/// <summary>
	/// Puts the ship of that view where the server has it and lets it sail on to its last target.
	/// </summary>
	[RPC]
	void GiveTransform (NetworkViewID viewID, Vector3 position, Quaternion rotation, Vector3 lastTarget, float speed, float turning)
	{
		Transform ship = NetworkView.Find(viewID).transform;
		ship.position = position;
		ship.rotation = rotation;

		ShipMovement shipMovement = ship.GetComponent<ShipMovement>();
		shipMovement.targetPosition = lastTarget;
		shipMovement.SetSpeedAndTurning(speed, turning);
	}
}
