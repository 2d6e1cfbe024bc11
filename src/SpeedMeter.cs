/*
 * Turns a needle to local Z angle = start + mul * speed percent. For example, with start 0, mul
 * -50 and a percent of 1, the angle is -50 degrees. Removes itself when no airplane is assigned.
 */
using UnityEngine;

public class SpeedMeter:MonoBehaviour 
{
	public Airplane airplane;
	public float start;
	public float mul = -50;

	public void Start () 
	{
		if(!airplane)
			Destroy(this);
	}
	
	public void Update () 
	{
		float angle = start + mul * airplane.GetSpeedPercent();
		
		Vector3 angles = transform.localEulerAngles;
		angles.z = angle;
		transform.localEulerAngles = angles;
	}
}
