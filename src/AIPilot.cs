using System.Collections;
using UnityEngine;

/// <summary>
/// The pilot of a computer plane: picks a target of the other side from its manager, steers its
/// Airplane toward it, hands it to the plane's Cannon and breaks away when fired at. The plane's
/// party is read through it.
/// </summary>
public class AIPilot : Targetable
{
	public GameObject pTarget;
	private Airplane airplane;
	private Cannon cannon;
	private float evasiveTimeLeft;
	private float evasiveTurn;

	void Start()
	{
		airplane = (Airplane)GetComponent(typeof(Airplane));
		cannon = (Cannon)GetComponent(typeof(Cannon));
		StartCoroutine(FindTarget());
	}

	/// <summary>
	/// Once a second; half of the picks go to a quest plane when there is one, the others to the
	/// nearest plane. The target is dropped 6 s after it was picked, or as soon as it is destroyed.
	/// </summary>
	IEnumerator FindTarget()
	{
		var tick = 0;
		while(true)
		{
			if(manager && pTarget == null)
			{
				if(Random.value < 0.5f)
					pTarget = manager.GetQuestPlane(gameObject, 255 - GetParty());
				if(pTarget == null)
					pTarget = manager.GetNearestPlane(gameObject, transform.position, 100000000, 255 - GetParty());
				if(cannon)
				{
					cannon.party = GetParty();
					cannon.SetTarget(pTarget);
				}
				tick = 0;
			}
			else tick++;
			if(tick > 5) pTarget = null;
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// Sent by a Cannon that fires at this plane: it breaks away to a random side for 2 seconds.
	/// </summary>
	public void Evasive()
	{
		evasiveTimeLeft = 2;
		evasiveTurn = Random.value < 0.5f ? -1 : 1;
	}

	void FixedUpdate()
	{
		evasiveTimeLeft -= Time.fixedDeltaTime;
		Transform p = airplane.pPlane;
		// The stick turns left for x above 0 and dives for y above 0; no target means level flight.
		// The heading turns toward the target, and the nose is pulled toward it in the plane's own
		// frame, as a pilot pulls toward what is above his head, so a banked turn tightens.
		Vector2 s = Vector2.zero;
		if(pTarget)
		{
			Vector3 dir = Vector3.Normalize(pTarget.transform.position - p.position);
			s = new Vector2(-Vector3.Cross(p.forward, dir).y, -Vector3.Dot(p.up, dir)) * 3;
			// A target behind is turned to with the stick full over.
			if(Vector3.Dot(p.forward, dir) < 0)
				s.x = s.x < 0 ? -1 : 1;
		}
		// Breaking away turns hard and climbs a little.
		if(evasiveTimeLeft > 0)
			s = new Vector2(evasiveTurn, -0.5f);
		// Below the lowest height the wings level and the nose comes up.
		if(p.position.y < airplane.minHeight)
			s = new Vector2(0, -1);
		airplane.SetJoystick(new Vector2(Mathf.Clamp(s.x, -1, 1), Mathf.Clamp(s.y, -1, 1)));
	}
}
