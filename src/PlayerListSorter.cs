/*
 * Orders players by kills, highest first, by comparing B against A.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerListSorter : IComparer<PlayerClass>
{
	public int Compare(PlayerClass playerA, PlayerClass playerB)
	{
		return playerB.kills.CompareTo(playerA.kills);
	}
}
