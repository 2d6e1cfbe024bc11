/*
 * Front gun that every half second asks a PlanesManager, found on the GameObject named "Scripts",
 * for the best plane in a cone around the parent's forward. It records that plane's maxSpeed as
 * the target speed and hands the plane to the Cannon. Each frame it turns its own local rotation
 * toward a lead-corrected direction. Start reads the missile speed from the Cannon's missile
 * prefab, so the Cannon must have a missile with a Missile component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AICannonFront : MonoBehaviour
{
	public GameObject pTarget;
	public int speed = 30;
	 
	private PlanesManager script;
	private int party = 1;
	private Cannon cannon;
	private float mspeed = 500.0f; // missile speed
	private float aspeed = 0.0f; // target speed

	void Start()
	{
		var g = GameObject.Find("Scripts");
		if(g) script = g.GetComponent(typeof(PlanesManager)) as PlanesManager;
		cannon = gameObject.GetComponent(typeof(Cannon)) as Cannon;
		mspeed = (cannon.missile.GetComponent(typeof(Missile)) as Missile).speed;
		
		Debug.Log("GunFront script=" + script);
		StartCoroutine (FindTarget());
	}

	public void SetParty(int p) {
		Debug.Log("GunFront party=" + p);
		party = p;
		pTarget = null;
	}

	IEnumerator FindTarget() { // twice per second
		yield return new WaitForSeconds (1);

		while(true) {
			yield return new WaitForSeconds (0.5f);
			
			if(script) {
				// 0.9 is the cone threshold handed to GetBestPlaneInCone; the target is replaced
				// on every tick, not held.
				pTarget = script.GetBestPlaneInCone(transform.position, transform.parent.forward, 0.9f, 255 - party);
				if(pTarget) {
					var ar = pTarget.GetComponent(typeof(Airplane)) as Airplane;
					if(ar) aspeed = ar.maxSpeed;
					else aspeed = 0;
				}
				else aspeed = 0;
				cannon.SetTarget(pTarget);
			}
		}
	}

	void Update () {
		if(pTarget) {
			Vector3 dir = pTarget.transform.position - transform.position;
			dir = dir.normalized; // shpere normalized vector
			var dist = dir.magnitude; // remember distance to plane
			// Shifts the aim along the target's heading by aspeed / mspeed of the normalized
			// direction; a maxSpeed of 100 and a missile speed of 500 add 0.2 times the target's
			// forward.
			dir += pTarget.transform.forward * dist * aspeed / mspeed; // estimate plane movement during this time
			dir /= dist; // dir = vector with correct length

			var angleV = transform.localEulerAngles.x;
			var angleH = transform.localEulerAngles.y;
			if(angleV > 180) angleV -= 360;
			if(angleH > 180) angleH -= 360;

			float n = Vector3.Dot(transform.right, dir);
			// Proportional steering: the step scales with the dot product, so turning slows as the
			// gun lines up.
			angleH += speed * n * Time.deltaTime;

			n = Vector3.Dot(transform.up, dir);
			angleV -= speed * n * Time.deltaTime;

			var ax = Mathf.Clamp(angleV, -30, 30);
			Vector3 anglesX = transform.localEulerAngles;
			anglesX.x = ax;
			transform.localEulerAngles = anglesX;
			// Yaw limits are asymmetric: up to 30 degrees one way and only 5 the other.
			var ah = Mathf.Clamp(angleH, -30, 5);
			Vector3 anglesY = transform.localEulerAngles;
			anglesY.y = ah;
			transform.localEulerAngles = anglesY;
		}
	}
}
