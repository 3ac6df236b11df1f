using UnityEngine;

public class MoveGas : MonoBehaviour {

	public Rect rectRange;
	private Transform myTF;
	private int times = 0;
	private  float randomNum1 = 0;
	private  float randomNum2 = 0;
	
	public void Start () {
		myTF = (Transform) transform;
	}
	

	public void Update () 
	{
		times -= 1;
		if (times < 0)
		{
			times = 100;
			randomNum2 = Random.Range(-Mathf.PI,Mathf.PI);
		}
		
		randomNum1 += randomNum2 * 0.01f;
		Vector3 pos = myTF.position;
		pos.x = myTF.position.x + Mathf.Cos (randomNum1) * 0.001f;
		pos.y = myTF.position.y + Mathf.Sin (randomNum1) * 0.001f;
		myTF.position = pos;
		
		if (myTF.position.x>rectRange.width)
		{
			pos = myTF.position;
			pos.x=rectRange.width;
			myTF.position = pos;
			randomNum1 = Random.Range(-Mathf.PI,Mathf.PI);
		}
		else if (myTF.position.x<rectRange.x)
		{
			pos = myTF.position;
			pos.x=rectRange.x;
			myTF.position = pos;
			randomNum1 = Random.Range(-Mathf.PI,Mathf.PI);
		}
		
		if (myTF.position.y>rectRange.height)
		{
			pos = myTF.position;
			pos.y=rectRange.height;
			myTF.position = pos;
			randomNum1 = Random.Range(-Mathf.PI,Mathf.PI);
		}
		else if (myTF.position.y<rectRange.y)
		{
			pos = myTF.position;
			pos.y=rectRange.y;
			myTF.position = pos;
			randomNum1 = Random.Range(-Mathf.PI,Mathf.PI);
		}
	}
}
