/*
 * Outside 3D mode, moves a CharacterMotor relative to pHead from the Vertical and Horizontal axes,
 * scaled by speed.
 */
using UnityEngine;

public class MovePlayer2D : MonoBehaviour {	
	
	public Transform pHead;
	public float speed = 1;
	float fSpeed;
	float fSideSpeed;
	
	CharacterMotor motor;

	
	float moving;
	float movingTime = 0.8f;
	float mag = 0.85f;
	float z = 0.25f;
	float moveAngle;

	Vector2 lastPoint;
	float fScale = 4.0f/Screen.height;
	
	void Awake()
	{
		motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
	}
	
	void Start () 
	{	
		if(Settings.mode3D)
			Destroy(this);
	}
	
	public void UpdateInput()
	{		
		moveAngle = pHead.eulerAngles.y;
		bool pad = false;
		
		// On Android and iPhone this returns before reading the axes. fSpeed and fSideSpeed are
		// set nowhere else, so they stay at zero there.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)	return;
		
		{
			fSpeed = Input.GetAxis("Vertical");
			fSideSpeed = Input.GetAxis("Horizontal");
		}
	}

	void Update () 
	{
		UpdateInput();		
		Vector3 v = new Vector3(fSideSpeed*speed, 0, fSpeed*speed);
		motor.inputMoveDirection = pHead.rotation * v;		
	}
}
