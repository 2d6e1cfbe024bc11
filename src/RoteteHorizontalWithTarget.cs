/*
 * Zeroes the object's rotation at Start. Each frame it copies only the target's Y euler angle and
 * keeps its own X and Z, so it turns horizontally with the target.
 */
using UnityEngine;

public class RoteteHorizontalWithTarget:MonoBehaviour 
{
	public Transform target;		//note target

	public void Start () 
	{
		Vector3 angles = transform.eulerAngles;
		angles.x = 0;
		transform.eulerAngles = angles;

		angles = transform.eulerAngles;
		angles.y = 0;
		transform.eulerAngles = angles;

		angles = transform.eulerAngles;
		angles.z = 0;
		transform.eulerAngles = angles;
	}

	public void Update () 
	{
		Vector3 angles = transform.eulerAngles;
		angles.y = target.eulerAngles.y;
		transform.eulerAngles = angles;
	}
}
