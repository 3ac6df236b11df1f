using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TaskList : MonoBehaviour {
	
	public List<TaskData> allTask;
	
	public TaskList(){
		allTask = new List<TaskData>();
	}

	// Add A Element
	public virtual void AddElement ( TaskData ele ){
		allTask.Add ( ele );
		// Every element is parented under this list's transform.
		allTask[allTask.Count-1].transform.parent = transform;
		ReArrangeList ();
	}
	
	// --------------------
	// --- My Functions ---
	// --------------------
	
	// Add A Element at a position.
	public virtual void AddElementAtPos ( TaskData ele , int pos ){
		allTask.Insert ( pos , ele );
		allTask[pos].transform.parent = transform;
		ReArrangeList ();
	}
	
	// Delete a Element.
	// The Element will be destroyed on Scene.
	public virtual void DeleteElement ( int num ){
		// An index at or past Count is ignored.
		if(allTask.Count<=num)return;
		// An entry that is already destroyed is only removed from the list.
		if(allTask[num])DestroyImmediate ( allTask[num].gameObject );
		allTask.RemoveAt ( num );
		ReArrangeList ();
	}
	
	// Dup A Element.
	// The Element will be dupped on scene and send to the end of list.
	public virtual void DupElement ( int num ){
		TaskData tmpEle = null ;
		tmpEle = (TaskData)Instantiate ( allTask[num] );
		tmpEle.transform.parent = allTask[num].transform.parent;
		AddElement ( tmpEle );
		ReArrangeList ();
	}
	
	// Dup A Element.
	// The Element will be dupped on scene and insert after the original.
	public virtual void DupElementAtPos ( int num ){
		TaskData tmpEle = null ;
		tmpEle = (TaskData)Instantiate ( allTask[num] );
		tmpEle.transform.parent = allTask[num].transform.parent;
		AddElementAtPos ( tmpEle , num );
		ReArrangeList ();
	}
	
	// Do not add empty element
	// Rename all elements.
	public virtual void ReArrangeList (){
		// Drops destroyed entries, then renames them in order: index 0 becomes Task0001 and index
		// 11 becomes Task0012.
		if(allTask.Count==0)return;
		int i;
		// Walks backwards so that RemoveAt doesn't shift entries not yet checked.
		for( i=allTask.Count-1 ; i>=0 ; i-- ){
			if(!allTask[i])allTask.RemoveAt ( i );
		}
		for( i=0 ; i<allTask.Count ; i++ )allTask[i].name = "Task"+(i+1).ToString("d4");
	}
	
	// Swap two element
	public virtual void SwapListElement ( int eleA , int eleB ){
		// Nothing is swapped if either index is at or past Count.
		if( allTask.Count<=eleA || allTask.Count<=eleB )return;
		TaskData tmpEle = null ;
		tmpEle = allTask[eleA];
		allTask[eleA] = allTask[eleB];
		allTask[eleB] = tmpEle;
		ReArrangeList ();
	}
	
	// --------------------
	// --- My Functions ---
	// --------------------
	public virtual void Main (){}
}
