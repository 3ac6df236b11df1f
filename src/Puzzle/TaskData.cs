/*
 * Inspector-editable definition of one task: key, mask list, goal, bonus, star count, level range,
 * and two-entry title and description arrays. The constructor and Reset apply the same defaults.
 * Reset also clears imAllowFloat, myKey and imInLevels, and it blanks the text arrays in place
 * rather than reallocating them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TaskData : MonoBehaviour {
	// About Self Data
	public bool imAddable;
	public bool imAllowFloat;
	public string myKey;
	public List<string> myMask;
	public float myGoal;
	public bool imInLevels;
	public int myMinLevel;
	public int myMaxLevel;
	public int myBonus;
	public int myStar;
	public string[] myTitle;
	public string[] myDiscript;
	
	public TaskData() {
		imAddable = true;
		myMask = new List<string>();
		myGoal = 1;
		myMinLevel = 1;
		myMaxLevel = 60;
		myBonus = 100;
		myStar = 1;
		myTitle = new string[2];
		myDiscript = new string[2];
	}
	
	// --------------------
	// --- My Functions ---
	// --------------------
	public virtual bool CheckLevel ( int num ){
		// Both bounds are inclusive: with the defaults 1 and 60, levels 1 and 60 pass while 0 and
		// 61 fail.
		if(num >= myMinLevel && num <= myMaxLevel)return true;
		return false;
	}
	// --------------------
	// --- My Functions ---
	// --------------------
	
	// Overrde some variable To reset self.
	// Clear Extras about TaskManage to.
	public virtual void Reset (){
		imAddable = true;
		imAllowFloat = false;
		myKey = string.Empty;
		myMask = new List<string>();
		myGoal = 1;
		myBonus = 100;
		myStar = 1;
		imInLevels = false;
		myMinLevel = 1;
		myMaxLevel = 60;
		
		int i;
		for( i=0 ; i<myTitle.Length ; i++)myTitle[i] = string.Empty;
		for( i=0 ; i<myDiscript.Length ; i++)myDiscript[i] = string.Empty;
	}
	
	public virtual void Main (){}
}
