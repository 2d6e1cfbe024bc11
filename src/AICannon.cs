/*
 * Turret that turns a horizontal body and a vertical barrel toward a plane. Start sets the initial
 * angles, reads PlanesManager.instance and the Cannon on this object, then starts FindTarget.
 * FindTarget picks a target once a second and passes it to the Cannon. Update then steps both
 * angles toward that target within limits. SetParty clears the target so that the next search uses
 * the new party.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AICannon : MonoBehaviour
{
	public Transform body;
	public Transform barrel;
	public GameObject pTarget;
	public float startH;
	public float rangeH = 90.0f;
	public float startV = 10.0f;
	public float minV = -80;
	public float maxV;
	public int speed = 30;
	 
	/// <summary>
	/// Read in Start from PlanesManager.instance; if it is null, FindTarget never looks for a
	/// target.
	/// </summary>
	private PlanesManager script;
	private int party = 2;
	private Cannon cannon;

	void Start()
	{
		script = PlanesManager.instance;
		Vector3 barrelStart = barrel.localEulerAngles;
		barrelStart.x = startV;
		barrel.localEulerAngles = barrelStart;
		Vector3 bodyStart = body.localEulerAngles;
		bodyStart.y = startH;
		body.localEulerAngles = bodyStart;
		cannon = gameObject.GetComponent(typeof(Cannon)) as Cannon;
		
		Debug.Log("AI Cannon script=" + script);
		StartCoroutine (FindTarget());
	}

	public void SetParty(int p) {
		Debug.Log("AI Cannon party=" + p);
		party = p;
		pTarget = null;
	}

	public void HitByPlayer(Missile missile) { // we are special Boss Object, and can be killed only by players
		Hit(missile);
	}

	public void Hit(Missile missile) {
		// Any hit that does damage destroys the turret.
		if(Missile.HitByMode(missile.damage, party, missile.party) > 0) {
			Destroy(gameObject);
		}
	}
	IEnumerator FindTarget() { // once per second
		yield return new WaitForSeconds (1);

		var tick = 0;

		while(true) {
			yield return new WaitForSeconds (1);
			
			if(script && pTarget == null) {
				// Searches only when no target is held, passing 255 - party (253 for party 2) as
				// the filter.
				pTarget = script.GetNearestPlane(gameObject, transform.position, 100000000, 255 - party);
				cannon.SetTarget(pTarget);
				tick = 0;
			}
			else tick++;
			
			// A target is kept for six ticks after it is found: tick reaches 6 and it is cleared,
			// so a new search happens one second later. A failed search resets tick and retries
			// the next second.
			if(tick > 5) pTarget = null; // reset every 5 seconds
		}
	}

	void Update () {
		if(pTarget) {
			Vector3 dir = pTarget.transform.position - barrel.position;

			var angleV = barrel.localEulerAngles.x;
			var angleH = body.localEulerAngles.y - startH;

			// Euler angles come back in 0..360, so values above 180 are moved to the signed range;
			// 350 becomes -10.
			if(angleV > 180) angleV -= 360;
			if(angleH > 180) angleH -= 360;

			float n = Vector3.Dot(body.right, dir);
			// Fixed-rate steering: the yaw moves speed degrees per second toward whichever side of
			// body.right the target lies on, so it can jitter by one step around the aim.
			if(n > 0) angleH += speed * Time.deltaTime;
			else angleH -= speed * Time.deltaTime;

			n = Vector3.Dot(barrel.up, dir);
			if(n > 0) angleV -= speed * Time.deltaTime;
			else angleV += speed * Time.deltaTime;

			// prevent goint too high and backwards
			if (barrel.localEulerAngles.x > 10) {
				if (barrel.localEulerAngles.x < 180) {
					Vector3 highLimit = barrel.localEulerAngles;
					highLimit.x = 10;
					barrel.localEulerAngles = highLimit;
				}
			}

			if (barrel.localEulerAngles.x > 180) {
				if (barrel.localEulerAngles.x < 310) {
					Vector3 backLimit = barrel.localEulerAngles;
					backLimit.x = 310;
					barrel.localEulerAngles = backLimit;
				}
			}
			
			Vector3 barrelAngles = barrel.localEulerAngles;
			// maxV has no initializer and is 0 unless set in the Inspector; with minV -80 the
			// barrel pitch stays between -80 and 0.
			barrelAngles.x = Mathf.Clamp(angleV, minV, maxV);
			barrel.localEulerAngles = barrelAngles;
			Vector3 bodyAngles = body.localEulerAngles;
			// Yaw is kept relative to startH, so with startH 0 and rangeH 90 the body stays within
			// -90..90.
			bodyAngles.y = startH + Mathf.Clamp(angleH, -rangeH, +rangeH);
			body.localEulerAngles = bodyAngles;
		}
	}
}
