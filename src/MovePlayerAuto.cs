/*
 * Steers a CharacterMotor straight toward a position recorded by MoveTo, using the normalised
 * offset as the input direction each frame. It stops once within about 0.32 units, a squared
 * distance of 0.1.
 */
using UnityEngine;

public class MovePlayerAuto : MonoBehaviour {	
	
	float fSpeed;
	float fSideSpeed;
	
	CharacterMotor motor;

	
	Vector3 moveTarget;
	bool moveTo;
	float moving;
	float movingTime = 0.8f;
	float mag = 0.85f;
	float z = 0.25f;
	float moveAngle;
	
	void Awake()
	{
		motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
	}
	
	public void MoveTo(GameObject target)
	{
		// Only the target's position at call time is stored, so later movement of the target is
		// not followed.
		moveTarget = target.transform.position;
		moveTo = true;
	}
	
	void Start () 
	{	
	}
	

	void Update () {
		
	
		if(moveTo)
		{
			motor.inputMoveDirection = Vector3.zero;
			Vector3 d = moveTarget - transform.position;
			
			if(Vector3.SqrMagnitude(d)>0.1f)
				motor.inputMoveDirection = Vector3.Normalize(d);
			else
			{
				moveTo = false;
				motor.inputMoveDirection = Vector3.zero;
			}
		}
	}
}
