/*
 * Animates the x/y position and scale of the transform between a start pose built from a Rect and
 * a full pose captured from the transform in Start. Amplify moves from the start pose past the
 * full pose by springScale of the span, and the spring phase then brings it back to the full pose;
 * Minify moves back to the start pose. Update runs one phase at a time, checking canAmplify first,
 * then canMinify, then canSpring, and reports progress in zoomState: 1 growing, 2 shrinking, 3
 * settled at full, 4 settled at start. Timing uses real time, so the animation keeps running when
 * Time.timeScale is zero.
 */
using UnityEngine;

public class Zoom : MonoBehaviour {
	
	/// <summary>
	/// Width and height give the start scale; x and y give the start position, as an offset from
	/// the full position unless isGlobal is set.
	/// </summary>
	public Rect startRect;
	public bool isGlobal;
	public bool isInit;
	public bool isAcce;
	/// <summary>
	/// In constant-rate mode this is spans per second, so 5 covers start-to-full in 0.2 s; in eased
	/// mode it scales the Lerp factor per second.
	/// </summary>
	public float ratio = 5;
	/// <summary>
	/// Fraction of the start-to-full span by which Amplify overshoots before springing back; 0
	/// means no overshoot.
	/// </summary>
	public float springScale = 0;
	/// <summary>
	/// 1 growing, 2 shrinking, 3 settled at full, 4 settled at start.
	/// </summary>
	public int zoomState;
	private Transform myTF;
	private Vector3 formerPosition;
	private Vector3 formerScale;
	private Vector3 maxPosition;
	private Vector3 maxScale;
	private bool canAmplify,canMinify,canSpring;
	
	void Start () {
		
		myTF = transform;
		// Start must run before any Amplify or Minify call, since those build the start pose from
		// maxPosition and maxScale.
		maxPosition = myTF.position;
		maxScale = myTF.localScale;
		// z is copied from the full pose and never animated, so only x and y change.
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + startRect.x,(isGlobal ? 0 : maxPosition.y) + startRect.y,maxPosition.z);
		formerScale = new Vector3(startRect.width,startRect.height,maxScale.z);
		if (isInit)
			Init();
	
	}
	
	double startTime;
	double deltaTime;
	
	void Update () {
		// Uses realtimeSinceStartup rather than Time.deltaTime, so scaled or paused game time does
		// not slow or stop the animation.
		deltaTime = Time.realtimeSinceStartup - startTime;
		startTime = Time.realtimeSinceStartup;
		if (canAmplify)
		{
			if (isAcce)
			{
				// Easing aims at twice the overshoot so the exponential approach actually crosses
				// the overshoot point tested below instead of only nearing it. With springScale 0
				// the aim is the full pose itself, and the distance test ends the phase.
				myTF.position = Vector3.Lerp(myTF.position,maxPosition + 2 * springScale * (maxPosition - formerPosition),(float)(deltaTime * ratio));
				myTF.localScale = Vector3.Lerp(myTF.localScale,maxScale + 2 * springScale * (maxScale - formerScale),(float)(deltaTime * ratio));
			}
			else
			{
				// Constant rate example: start scale x 0, full 1, springScale 0.2 and ratio 5 grow
				// at 5 per second and reach the 1.2 overshoot after 0.24 s.
				myTF.position += (maxPosition - formerPosition) * ((float)deltaTime * ratio);
				myTF.localScale += (maxScale - formerScale) * ((float)deltaTime * ratio);
			}
			// The phase ends when any x or y component of scale or position reaches or passes the
			// overshoot point in its direction of travel. It also ends when start and full poses
			// match in x and y, leaving nothing to animate, or when the squared x/y distance to
			// the overshoot point drops below 0.00001.
			if (((maxScale.x > formerScale.x && myTF.localScale.x >= (maxScale + springScale * (maxScale - formerScale)).x) ||
				(maxScale.x < formerScale.x && myTF.localScale.x <= (maxScale + springScale * (maxScale - formerScale)).x) ||
				(maxScale.y > formerScale.y && myTF.localScale.y >= (maxScale + springScale * (maxScale - formerScale)).y) ||
				(maxScale.y < formerScale.y && myTF.localScale.y <= (maxScale + springScale * (maxScale - formerScale)).y) ||
				(maxPosition.x > formerPosition.x && myTF.position.x >= (maxPosition + springScale * (maxPosition - formerPosition)).x) ||
				(maxPosition.x < formerPosition.x && myTF.position.x <= (maxPosition + springScale * (maxPosition - formerPosition)).x) ||
				(maxPosition.y > formerPosition.y && myTF.position.y >= (maxPosition + springScale * (maxPosition - formerPosition)).y) ||
				(maxPosition.y < formerPosition.y && myTF.position.y <= (maxPosition + springScale * (maxPosition - formerPosition)).y)) ||
				((maxScale.x == formerScale.x && maxScale.y == formerScale.y && maxPosition.x == formerPosition.x && maxPosition.y == formerPosition.y) || 
				!(Mathf.Pow(myTF.localScale.x - (maxScale + springScale * (maxScale - formerScale)).x,2) + Mathf.Pow(myTF.localScale.y - (maxScale + springScale * (maxScale - formerScale)).y,2) + 
				Mathf.Pow(myTF.position.x - (maxPosition + springScale * (maxPosition - formerPosition)).x,2) + Mathf.Pow(myTF.position.y - (maxPosition + springScale * (maxPosition - formerPosition)).y,2) >= 0.00001f)))
			{
				// Snapping to the exact overshoot point removes the last step's excess, so the
				// spring phase starts from a known pose.
				myTF.position = maxPosition + springScale * (maxPosition - formerPosition);
				myTF.localScale = maxScale + springScale * (maxScale - formerScale);
				canAmplify = false;
				canSpring = true;
			}
		}
		else if (canMinify)
		{
			if (isAcce)
			{
				// Eased shrinking approaches the start pose asymptotically, so it ends through the
				// distance test rather than the per-axis crossing.
				myTF.position = Vector3.Lerp(myTF.position,formerPosition,(float)(deltaTime * ratio));
				myTF.localScale = Vector3.Lerp(myTF.localScale,formerScale,(float)(deltaTime * ratio));
			}
			else
			{
				myTF.position -= (maxPosition - formerPosition) * ((float)deltaTime * ratio);
				myTF.localScale -= (maxScale - formerScale) * ((float)deltaTime * ratio);
			}
			// Same three-part end test as for growing, aimed at the start pose instead of the
			// overshoot point.
			if (((maxScale.x > formerScale.x && myTF.localScale.x <= formerScale.x) ||
				(maxScale.x < formerScale.x && myTF.localScale.x >= formerScale.x) ||
				(maxScale.y > formerScale.y && myTF.localScale.y <= formerScale.y) ||
				(maxScale.y < formerScale.y && myTF.localScale.y >= formerScale.y) ||
				(maxPosition.x > formerPosition.x && myTF.position.x <= formerPosition.x) ||
				(maxPosition.x < formerPosition.x && myTF.position.x >= formerPosition.x) ||
				(maxPosition.y > formerPosition.y && myTF.position.y <= formerPosition.y) ||
				(maxPosition.y < formerPosition.y && myTF.position.y >= formerPosition.y)) ||
				((maxScale.x == formerScale.x && maxScale.y == formerScale.y && maxPosition.x == formerPosition.x && maxPosition.y == formerPosition.y) ||
				!(Mathf.Pow(myTF.localScale.x - formerScale.x,2) + Mathf.Pow(myTF.localScale.y - formerScale.y,2) + 
				Mathf.Pow(myTF.position.x - formerPosition.x,2) + Mathf.Pow(myTF.position.y - formerPosition.y,2) >= 0.00001f)))
			{
				myTF.position = formerPosition;
				myTF.localScale = formerScale;
				canMinify = false;
				zoomState = 4;
			}
			
		}
		else if (canSpring)
		{
			if (isAcce)
			{
				myTF.position = Vector3.Lerp(myTF.position,maxPosition,(float)(deltaTime * ratio));
				myTF.localScale = Vector3.Lerp(myTF.localScale,maxScale,(float)(deltaTime * ratio));
			}
			else
			{
				// Constant-rate springing moves against the growth direction; in the example above
				// it returns from 1.2 to 1 in 0.04 s.
				myTF.position -= (maxPosition - formerPosition) * ((float)deltaTime * ratio);
				myTF.localScale -= (maxScale - formerScale) * ((float)deltaTime * ratio);
			}
			// Here crossing means arriving back at the full pose from the overshoot side.
			if (((maxScale.x > formerScale.x && myTF.localScale.x <= maxScale.x) ||
				(maxScale.x < formerScale.x && myTF.localScale.x >= maxScale.x) ||
				(maxScale.y > formerScale.y && myTF.localScale.y <= maxScale.y) ||
				(maxScale.y < formerScale.y && myTF.localScale.y >= maxScale.y) ||
				(maxPosition.x > formerPosition.x && myTF.position.x <= maxPosition.x) ||
				(maxPosition.x < formerPosition.x && myTF.position.x >= maxPosition.x) ||
				(maxPosition.y > formerPosition.y && myTF.position.y <= maxPosition.y) ||
				(maxPosition.y < formerPosition.y && myTF.position.y >= maxPosition.y)) ||
				((maxScale.x == formerScale.x && maxScale.y == formerScale.y && maxPosition.x == formerPosition.x && maxPosition.y == formerPosition.y) ||
				!(Mathf.Pow(myTF.localScale.x - maxScale.x,2) + Mathf.Pow(myTF.localScale.y - maxScale.y,2) + 
				Mathf.Pow(myTF.position.x - maxPosition.x,2) + Mathf.Pow(myTF.position.y - maxPosition.y,2) >= 0.00001f)))
			{
				myTF.position = maxPosition;
				myTF.localScale = maxScale;
				canSpring = false;
				zoomState = 3;
			}
		}
	}
	
	public void Init()
	{
		myTF.position = formerPosition;
		myTF.localScale = formerScale;
	}
	
	/// <summary>
	/// Rebuilds the start pose from startRect but leaves the transform where it is, so a call
	/// during a Minify continues from the current pose. canSpring is not cleared, but Update checks
	/// canAmplify first, so the amplify phase runs before any pending spring.
	/// </summary>
	public void Amplify()
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + startRect.x,(isGlobal ? 0 : maxPosition.y) + startRect.y,maxPosition.z);
		formerScale = new Vector3(startRect.width,startRect.height,maxScale.z);
		canAmplify = true;
		canMinify = false;
		zoomState = 1;
	}
	
	/// <summary>
	/// With reset, Init jumps the transform to the start pose so the growth runs its full length.
	/// </summary>
	public void Amplify(bool reset)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + startRect.x,(isGlobal ? 0 : maxPosition.y) + startRect.y,maxPosition.z);
		formerScale = new Vector3(startRect.width,startRect.height,maxScale.z);
		canAmplify = true;
		canMinify = false;
		zoomState = 1;
		if (reset)
		{
			Init();
		}
	}
	
	/// <summary>
	/// Uses rec in place of startRect for this animation only; startRect is unchanged, and the next
	/// parameterless call goes back to it.
	/// </summary>
	public void Amplify(Rect rec)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + rec.x,(isGlobal ? 0 : maxPosition.y) + rec.y,maxPosition.z);
		formerScale = new Vector3(rec.width,rec.height,maxScale.z);
		canAmplify = true;
		canMinify = false;
		zoomState = 1;
	}
	
	public void Amplify(Rect rec,bool reset)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + rec.x,(isGlobal ? 0 : maxPosition.y) + rec.y,maxPosition.z);
		formerScale = new Vector3(rec.width,rec.height,maxScale.z);
		canAmplify = true;
		canMinify = false;
		zoomState = 1;
		if (reset)
			Init();
	}
	
	public void Minify()
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + startRect.x,(isGlobal ? 0 : maxPosition.y) + startRect.y,maxPosition.z);
		formerScale = new Vector3(startRect.width,startRect.height,maxScale.z);
		canMinify = true;
		canAmplify = false;
		canSpring = false;
		zoomState = 2;
	}
	
	/// <summary>
	/// With reset, the transform jumps to the full pose first, so shrinking always starts from
	/// there.
	/// </summary>
	public void Minify(bool reset)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + startRect.x,(isGlobal ? 0 : maxPosition.y) + startRect.y,maxPosition.z);
		formerScale = new Vector3(startRect.width,startRect.height,maxScale.z);
		canMinify = true;
		canAmplify = false;
		canSpring = false;
		zoomState = 2;
		if (reset)
		{
			myTF.position = maxPosition;
			myTF.localScale = maxScale;
		}
	}
	
	public void Minify(Rect rec)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + rec.x,(isGlobal ? 0 : maxPosition.y) + rec.y,maxPosition.z);
		formerScale = new Vector3(rec.width,rec.height,maxScale.z);
		canMinify = true;
		canAmplify = false;
		canSpring = false;
		zoomState = 2;
	}
	
	public void Minify(Rect rec,bool reset)
	{
		formerPosition = new Vector3((isGlobal ? 0 : maxPosition.x) + rec.x,(isGlobal ? 0 : maxPosition.y) + rec.y,maxPosition.z);
		formerScale = new Vector3(rec.width,rec.height,maxScale.z);
		canMinify = true;
		canAmplify = false;
		canSpring = false;
		zoomState = 2;
		if (reset)
		{
			myTF.position = maxPosition;
			myTF.localScale = maxScale;
		}
	}
	
	public void AM()
	{
		
	}
	
	public void MA()
	{
		
	}
	
	/// <summary>
	/// Replaces the full pose with endRec for this and every later Amplify or Minify. Both Rects
	/// are taken as absolute coordinates regardless of isGlobal, and the transform snaps to
	/// startRec before growing.
	/// </summary>
	public void Transition(Rect startRec,Rect endRec)
	{
		formerPosition = new Vector3(startRec.x,startRec.y,maxPosition.z);
		formerScale = new Vector3(startRec.width,startRec.height,maxScale.z);
		maxPosition = new Vector3(endRec.x,endRec.y,maxPosition.z);
		maxScale = new Vector3(endRec.width,endRec.height,maxScale.z);
		canAmplify = true;
		canMinify = false;
		zoomState = 1;
		Init();
		
	}
	
}
