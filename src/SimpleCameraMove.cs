/*
 * Free-fly camera. The Horizontal and Vertical axes move it along local X and Z at moveSpeed units
 * per second. Mouse X adds to yaw and Mouse Y subtracts from pitch, scaled by lookSpeed.
 */
using UnityEngine;

public class SimpleCameraMove:MonoBehaviour 
{
	public float moveSpeed = 5.0f;
	public float lookSpeed = 5.0f;
	
	public void Start () 
	{
	}

	public void Update () 
	{
		float speed = moveSpeed * Time.deltaTime;
		transform.Translate (new Vector3 (Input.GetAxis ("Horizontal") * speed, 0, Input.GetAxis ("Vertical") * speed));
		
		Vector3 angles = transform.localEulerAngles;
		angles.y = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * lookSpeed;
		transform.localEulerAngles = angles;

		angles = transform.localEulerAngles;
		// Subtracting makes upward mouse motion pitch the view up; pitch has no clamp.
		angles.x = transform.localEulerAngles.x - Input.GetAxis("Mouse Y") * lookSpeed;
		transform.localEulerAngles = angles;
	}
}
