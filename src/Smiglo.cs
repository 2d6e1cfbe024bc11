/*
 * Unless paused, spins the object about local Z at 150*(1.6 + forward·up) degrees per second: 90
 * when facing straight down, 390 when facing straight up.
 */
using UnityEngine;

public class Smiglo:MonoBehaviour 
{
	public void Update () 
	{
		if(Settings.pause)
			return;
	
		//speed spin
		float mul = 150 * (1.6f + Vector3.Dot(transform.forward, Vector3.up));
		
		//rotation around Z-axis
		Vector3 angles = transform.localEulerAngles;
		angles.z += mul * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
