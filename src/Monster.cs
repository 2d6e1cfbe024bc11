/*
 * An enemy that appears 70 units in front of the head object, re-aims at it once a second and
 * moves toward it at 2 units per second. Touching the head or running out of HP hides it far below
 * the scene for 30 seconds, after which it respawns.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
	
	public GameObject expl;
	
	GameObject pPlayer;
	Vector3 speed = new Vector3(0, 0, 0);
	float HP = 100;
	float scale = 5;
	float time;
	bool hided;
	
	void Start () {
	
		pPlayer = GameObject.Find("Player");
		// This second lookup replaces the first, so the target is the object named "head".
		pPlayer = GameObject.Find("head");
		
		ResetStartPosition();
	}
	
	public void ResetStartPosition()
	{
		HP = 50;
		int r = Random.Range(-20, -50);
		Vector3 e = transform.localEulerAngles;		
		e.x = r;
		transform.localEulerAngles = e;
		
		r = Random.Range(90, 180);
		e = transform.localEulerAngles;
		e.y = r;
		transform.localEulerAngles = e;
		
		// The monster is placed along its new forward direction, so the random pitch and yaw
		// decide where around the head it appears.
		transform.position = pPlayer.transform.position + transform.forward*70;
	}
	
	public void Hide()
	{
		transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		Vector3 p = transform.position;
		p.y = -1000;
		transform.position = p;
		
		// While hidden, time holds the respawn deadline. While visible, it holds the moment of the
		// last re-aim. After a respawn the old deadline has already passed, so the monster re-aims
		// at once.
		time = Time.time + 30;
		hided = true;
	}
	
	void Update () {
	
		if(hided)
		{
			if(time < Time.time)
			{
				hided = false;
				transform.localScale = new Vector3(1, 1, 1);
				ResetStartPosition();
			}
		}
		else
		{
			transform.position += speed*Time.deltaTime;
			
			if(time+1 < Time.time)
			{
				time = Time.time;
				
				transform.LookAt(pPlayer.transform.position);
				speed = transform.forward*2;
			}
			
			// A squared distance under 2 means closer than about 1.41 units. Hit(500) exceeds any
			// HP value set here, so contact always hides the monster.
			if(Vector3.SqrMagnitude(transform.position-pPlayer.transform.position)<2)
			{
				pPlayer.SendMessage("FlashRed", 0.5f);
				Hit(500);
			}
		}
	}
		
	public void Hit(float dam) 
	{		
		HP -= dam;
		if(HP < 1)
		{	
			if(expl)
			{
				GameObject expl1 = Instantiate(expl, transform.position, Quaternion.identity) as GameObject;
				Destroy(expl1, 3);
			}
			Hide();
		}
	}
}
