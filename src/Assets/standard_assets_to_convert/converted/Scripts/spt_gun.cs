/*
 * Keeps this object at the target's x and y every frame while leaving its own z untouched; repos
 * does the same snap when called. targetTransform must be assigned or both methods fail.
 */
using System;
using UnityEngine;

[System.Serializable]
public class spt_gun : MonoBehaviour
{
	public Transform targetTransform;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.x = targetTransform.position.x;
		transform.position = position;
		position = transform.position;
		position.y = targetTransform.position.y;
		transform.position = position;
	}

	public virtual void repos()
	{
		Vector3 position = transform.position;
		position.x = targetTransform.position.x;
		transform.position = position;
		position = transform.position;
		position.y = targetTransform.position.y;
		transform.position = position;
	}

	public virtual void Main ()
	{
	}
}
