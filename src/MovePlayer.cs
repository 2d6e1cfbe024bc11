/*
 * Moves a CharacterMotor in 3D mode from tilt or keyboard input. UpdateInput starts a 0.8-second
 * forward burst when the device acceleration pattern or the Vertical axis triggers it. It eases
 * fSpeed toward 1 during a burst and toward 0 otherwise. Update turns the result into a motor
 * direction relative to pHead, and MovementFromAccelerometer can suspend all of it.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour {	
	
	public Transform pHead;
	public TextMesh hud;
	public bool showHUD;
	public float constSpeed;
	public float speed = 1;
	float fSpeed;
	float fSideSpeed;
	
	CharacterMotor motor;

	bool bEnabled = true;
	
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
	
	void Start () 
	{	
		if(!Settings.mode3D)
		{
			Destroy(this);	
			return;
		}
		if(!showHUD && hud)
			hud.gameObject.SetActive(false);
	
	
	}
	
	public void MovementFromAccelerometer(bool v)
	{
		bEnabled = v;
	}

	public void ChangeM(float f)
	{
		Debug.Log("change m "+f);
		mag += f;
	}
	
	public void ChangeZ(float f)
	{
		z += f;
	}
	
	
	public void UpdateInput()
	{
		fSideSpeed = 0;
		
		float x = Input.acceleration.x;
		float y = Input.acceleration.y;
		float z = Input.acceleration.z;
		
		float t = 0.85f;		
		if(moving>0)	t = mag;
		
		// The tilt trigger needs acceleration z below this.z (0.25) and a squared magnitude
		// between 0.2 and t. t is 0.85 at rest and mag once already moving; ChangeM and ChangeZ
		// adjust these thresholds.
		if(Mathf.Abs(z) < this.z)
		if(Input.acceleration.sqrMagnitude < t)
		if(Input.acceleration.sqrMagnitude > 0.2f)
		{	
			moving = movingTime;	
			moveAngle = pHead.eulerAngles.y;
		}		
		
		// A z reading beyond twice the threshold, 0.5 by default, cancels the burst at once.
		if(Mathf.Abs(z) > this.z*2)
			moving = 0;
		
		if(showHUD && hud)
		{
			hud.text = string.Empty;
			hud.text += "mag "+mag.ToString("#.00")+" z "+this.z.ToString("#.00");
			hud.text += "\nm "+Input.acceleration.sqrMagnitude.ToString("#.00");
			hud.text += "\ns "+fSpeed;
		}
		
		
		if(Input.GetAxis("Vertical")>0.1f)
		{
			moving = movingTime;	
			moveAngle = pHead.eulerAngles.y;
		}
		
		fSideSpeed = Input.GetAxis("Horizontal");
		
		
		// A local pitch between 270 and 350 degrees, meaning the head is tilted up by 10 to 90
		// degrees, stops movement.
		if(pHead.localEulerAngles.x > 270 && pHead.localEulerAngles.x < 350)					
			moving = 0;
		
		if(moving>0)
		{
			// Heading change since the burst began, wrapped into -180..180. For example, a start
			// of 350 and a current 10 give -340, wrapped to 20. Beyond 50 degrees the burst ends
			// and the speed halves.
			float d = moveAngle - pHead.eulerAngles.y;
			if(d>180)	d -= 360;
			if(d< -180)	d += 360;
			
			if(Mathf.Abs(d) > 50)
			{
				moving = 0;
				fSpeed /= 2;
			}
			else
			{
				moving -= Time.deltaTime;
				fSpeed = Mathf.Lerp(fSpeed, 1, Time.deltaTime*3);
			}
		}
		else
			fSpeed = Mathf.Lerp(fSpeed, 0, Time.deltaTime*3);
	}

	void Update () 
	{
		if(!bEnabled)
			return;
		
		UpdateInput();
		// constSpeed adds a constant forward component. The sideways component comes straight from
		// the Horizontal axis and is not scaled by speed.
		Vector3 v = new Vector3(fSideSpeed, 0, fSpeed*speed + constSpeed);
		motor.inputMoveDirection = pHead.rotation * v;		
	}
}
