/*
 * Serializable data pairing an array of rank names with the experience needed for that rank.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRank{
	
	public string[] rankName;
	public int expNeed;
	
	public PlayerRank (){
	}
}
