/*
 * Keeps ship-to-ship and ship-to-island contact consistent across the network. Start caches the
 * root's view ID, the NetworkView and NetworkManager on the object named NetworkPrefab, and the
 * root's SafeZone. While triggers overlap, OnTriggerStay pushes the shapes apart locally through
 * Utilities.ResolveCollision. When contact ends, the server sends a GiveTransform RPC to all peers
 * for each ship involved. Each RPC carries the ship's position, rotation, last target, speed and
 * turning speed.
 */
using UnityEngine;

public class HullCollision : MonoBehaviour {
	
	NetworkViewID myViewID;
	NetworkView networkPrefabView;
	NetworkManager manager;
	SafeZone safeZone;
	
	void Start () {
		myViewID = transform.root.networkView.viewID;
		GameObject networkPrefab = GameObject.Find("NetworkPrefab");
		if (networkPrefab)
		{
			networkPrefabView = networkPrefab.networkView;
			manager = networkPrefab.GetComponent<NetworkManager>();
		}
		safeZone = transform.root.GetComponent<SafeZone>();
	}
	
	void OnTriggerExit (Collider other) {
		// Only the server broadcasts; RPCMode.All also runs GiveTransform on the server itself.
		if (Network.isServer)
		{
			// A matching tag marks another ship's hull, so the states of both ships are sent.
			if (other.tag == this.tag)
			{
				Transform myRoot = this.transform.root;
				Transform otherRoot = other.transform.root;
				
				ShipMovement myShipMovement = myRoot.GetComponent<ShipMovement>();
				ShipMovement otherShipMovement = otherRoot.GetComponent<ShipMovement>();
				
				NetworkViewID otherViewID = other.transform.root.networkView.viewID;
				
				// The property builds a new array each call: index 0 is speed, index 1 is turning
				// speed.
				float[] speedAndTurning = myShipMovement.speedAndTurning;
				float[] otherSpeedAndTurning = otherShipMovement.speedAndTurning;
				
				networkPrefabView.RPC("GiveTransform", RPCMode.All, myViewID, myRoot.position, myRoot.rotation, manager.FindPlayerClass(myViewID).lastTarget, speedAndTurning[0], speedAndTurning[1]);
				networkPrefabView.RPC("GiveTransform", RPCMode.All, otherViewID, otherRoot.position, otherRoot.rotation, manager.FindPlayerClass(otherViewID).lastTarget, otherSpeedAndTurning[0], otherSpeedAndTurning[1]);
			}
			else if (other.tag == "SpawnIslandCollision")
			{
				Transform myRoot = this.transform.root;
				ShipMovement myShipMovement = myRoot.GetComponent<ShipMovement>();
				
				float[] speedAndTurning = myShipMovement.speedAndTurning;
				
				networkPrefabView.RPC("GiveTransform", RPCMode.All, myViewID, myRoot.position, myRoot.rotation, manager.FindPlayerClass(myViewID).lastTarget, speedAndTurning[0], speedAndTurning[1]);
			}
		}
	}
	
	void OnTriggerStay (Collider other) {
		// Ship pushes are skipped while this ship is inside a safe zone, but the island branch
		// below applies either way.
		if (other.tag == this.tag && !safeZone.insideSafeZone)
		{
			Transform myRoot = this.transform.root;
			Transform otherRoot= other.transform.root;
			Utilities.ResolveCollision(myRoot, otherRoot, (CapsuleCollider)this.collider, (CapsuleCollider)other, false);
		}
		if (other.tag == "SpawnIslandCollision")
		{
			Transform myRoot = this.transform.root;
			Transform otherRoot= other.transform;
			// For islands the collider's own transform is used rather than its root, and the final
			// argument is true.
			Utilities.ResolveCollision(myRoot, otherRoot, (CapsuleCollider)this.collider, (CapsuleCollider)other, true);
		}
	}
}
