/*
 * When this object is disabled, opens planePopup if the shared flag is set, then clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class ActivateWhenPlanePopup : MonoBehaviour
{
	public GameObject planePopup;
	
	public virtual void OnDisable () {
		if (UnclockPlanes.unlockWindow) {
			planePopup.SetActive(true);
			UnclockPlanes.unlockWindow = false;
		}
	}
}
