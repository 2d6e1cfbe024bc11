/*
 * On Start, turns the object about axis in local space by a random angle from 0 to 360 degrees.
 */
using UnityEngine;
[System.Serializable]
public class RotateRandomly : MonoBehaviour
{

	public Vector3 axis;

	// Use this for initialization
	public virtual void  Start()
	{
		transform.Rotate(axis, UnityEngine.Random.Range(0.0f, 360.0f));
	}
	
	public virtual void  Main()
	{
	}
}
