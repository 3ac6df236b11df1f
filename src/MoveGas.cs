/*
 * Moves the object along a slowly wandering path inside a rectangle. Each frame the heading turns
 * by a turn rate that is re-rolled every 101 frames, and the position steps 0.001 units along that
 * heading. Crossing an edge clamps the position back onto that edge and picks a random new
 * heading.
 */
using UnityEngine;

public class MoveGas : MonoBehaviour {

	public Rect rectRange;
	private Transform myTF;
	/// <summary>
	/// Frames left before the next turn-rate roll; starting at 0 makes the first Update roll one at
	/// once.
	/// </summary>
	private int times = 0;
	private  float heading = 0;
	private  float turnRate = 0;
	
	public void Start () {
		myTF = transform;
	}
	

	public void Update () 
	{
		times -= 1;
		if (times < 0)
		{
			times = 100;
			turnRate = Random.Range(-Mathf.PI,Mathf.PI);
		}
		
		// Example: a turnRate of π/2 turns the heading by about 0.0157 radians per frame, close to
		// a quarter turn over one 101-frame span.
		heading += turnRate * 0.01f;
		Vector3 pos = myTF.position;
		pos.x = myTF.position.x + Mathf.Cos (heading) * 0.001f;
		pos.y = myTF.position.y + Mathf.Sin (heading) * 0.001f;
		myTF.position = pos;
		
		// Width and height are compared as the largest x and y allowed, so the bounds are x to
		// width and y to height.
		if (myTF.position.x>rectRange.width)
		{
			pos = myTF.position;
			pos.x=rectRange.width;
			myTF.position = pos;
			heading = Random.Range(-Mathf.PI,Mathf.PI);
		}
		else if (myTF.position.x<rectRange.x)
		{
			pos = myTF.position;
			pos.x=rectRange.x;
			myTF.position = pos;
			heading = Random.Range(-Mathf.PI,Mathf.PI);
		}
		
		if (myTF.position.y>rectRange.height)
		{
			pos = myTF.position;
			pos.y=rectRange.height;
			myTF.position = pos;
			heading = Random.Range(-Mathf.PI,Mathf.PI);
		}
		else if (myTF.position.y<rectRange.y)
		{
			pos = myTF.position;
			pos.y=rectRange.y;
			myTF.position = pos;
			heading = Random.Range(-Mathf.PI,Mathf.PI);
		}
	}
}
