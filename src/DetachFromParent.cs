/*
 * Unparents this object 0.2 seconds after start; assigning the parent keeps its world position.
 */
using UnityEngine;
using System.Collections;

public class DetachFromParent : MonoBehaviour {

	public void Start () 
	{
		StartCoroutine(Detach());
	}

	public IEnumerator Detach()
	{
		yield return new WaitForSeconds(0.2f);
		transform.parent = null;
	}
}
