/*
 * After delay seconds, hides just the renderer when justRenderer is set, otherwise deactivates the
 * whole object.
 */
using UnityEngine;
using System.Collections;

public class DeactivateAfterTime : MonoBehaviour
{
	public float delay = 5;
	public bool justRenderer;
	public void Start()
	{
		StartCoroutine(TurnOff());
	}

	public IEnumerator TurnOff() {
		yield return new WaitForSeconds(delay);
		if(justRenderer) renderer.enabled = false;
		else gameObject.SetActive(false);
	}
}
