/*
 * Turns a player gun toward where the head looks. Each frame the body yaws by the head forward's
 * component along body.right, and the barrel pitches by its component along barrel.up. Both are
 * scaled by speed in degrees per second, and yaw is kept between 85 and 275.
 */
using UnityEngine;

public class CannonPlayerControl : MonoBehaviour {
	public Transform head;
	public Transform body;
	public Transform barrel;

	float minH = 85, maxH = 275;
	float minV = -45, maxV;
	public int speed = 90;
	
	public void Start () {
	
	}
	
	public void Update () {

		if(head && !Settings.pause) {
		
			Vector3 headForward = head.forward;
		
			//Yaw
			float temp = Vector3.Dot(body.right, headForward);
		
			float yaw = Mathf.Clamp(body.localEulerAngles.y + temp * speed * Time.deltaTime, minH, maxH);
			Vector3 angles = body.localEulerAngles;
			angles.y = yaw;
			body.localEulerAngles = angles;
		
			//Pitch
			temp = Vector3.Dot(barrel.up, headForward);
			
			float pitch = barrel.localEulerAngles.x - temp * speed * Time.deltaTime;
			angles = barrel.localEulerAngles;
			angles.x = pitch;
			barrel.localEulerAngles = angles;
			
			// The x-angle limit grows as the body turns away from 180: 7 at 180, about 20.6 at 85
			// or 275. Angles above 180 wrap negative, so their floor is 360 + minV = 315.
			float up = Mathf.Abs(body.localEulerAngles.y - 180);
			maxV = 7f + up/7;
			if(barrel.localEulerAngles.x > maxV && barrel.localEulerAngles.x < 180)
			{
				angles = barrel.localEulerAngles;
				angles.x = maxV;
				barrel.localEulerAngles = angles;
			}
			if(barrel.localEulerAngles.x > 180 && barrel.localEulerAngles.x < 360 + minV)
			{
				angles = barrel.localEulerAngles;
				angles.x = 360 + minV;
				barrel.localEulerAngles = angles;
			}
		}
	}
}
