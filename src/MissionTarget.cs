/*
 * In 3D mode, points this object at the plane that PlanesManager.GetBestPlaneInCone picks from
 * pHead's position and facing. The target is re-queried every 0.3 seconds after a one-second
 * delay. With no target, the object is set to a fixed 90° pitch.
 */
using UnityEngine;
using System.Collections;

public class MissionTarget : MonoBehaviour {
	
	public Transform pHead;
	PlanesManager script;
	GameObject pTarget;
	
	void Start () 
	{
		// Unity defers Destroy, so the rest of Start still runs in this frame.
		if(!Settings.mode3D)
			Destroy(gameObject);
		
		GameObject go = GameObject.Find("Scripts");
		if(go) script = (PlanesManager)go.GetComponent(typeof(PlanesManager));
		
		StartCoroutine(FindTarget());
	}
	

	void Update ()
	{	
		if(pTarget)
			transform.LookAt(pTarget.transform.position);		
		else
			transform.eulerAngles = new Vector3(90, 0, 0);
	}
	
	IEnumerator FindTarget()
	{
		yield return new WaitForSeconds(1);
		while(true)
		{			
			yield return new WaitForSeconds(.3f);
			
			pTarget = null;
			if(script)
				pTarget = script.GetBestPlaneInCone(pHead.position, pHead.forward, .7f, 254);
		}
	}
}
