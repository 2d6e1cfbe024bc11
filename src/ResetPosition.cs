using UnityEngine;
using System.Collections;
[System.Serializable]
public class ResetPosition : MonoBehaviour
{

	public Transform[] objects;
	public int distance = 500;
	
	// Use this for initialization
	public virtual void  Start()
	{
		StartCoroutine(CheckDistance());
	}
	
	public virtual IEnumerator  CheckDistance()
	{
		yield return new WaitForSeconds(5f);
		while (true)
		{
			
			float offsetx = 0;
			float offsetz = 0;
			// Every 5 seconds after a first 5-second wait, objects[0] is checked on x and z. Past
			// ±distance on an axis, all listed objects shift by distance back toward the origin.
			// With distance 500 and x = 620, offsetx is -500, leaving objects[0] at x = 120.
			if (objects[0].position.x > distance)
				offsetx = -distance;
			else if (objects[0].position.x < -distance)
				offsetx = distance;
			if (objects[0].position.z > distance)
				offsetz = -distance;
			else if (objects[0].position.z < -distance)
				offsetz = distance;
			
			ResetAll(offsetx, offsetz);
			yield return new WaitForSeconds(5f);
		}
	}
	
	public virtual void  ResetAll( float x, float z )
	{
		for (int ix = 0; ix < objects.Length; ix++)
		{
			Transform t = objects[ix];
			t.position = new Vector3(t.position.x+x,t.position.y,t.position.z+z);
		}
	}
	
	public virtual void  Main()
	{
	}
}
