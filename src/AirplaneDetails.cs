/*
 * Shows the info object for the selected plane. It checks Settings.planeIndex at start and every
 * 0.2 seconds, and rebuilds only when the value changes.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AirplaneDetails : MonoBehaviour
{
	private int planeIndex;
	public GameObject[] planeInfo;
	
	public AirplaneDetails() {
		// -1 matches no selection, so if nothing is selected at start the objects stay as
		// authored.
		planeIndex = -1;
	}
	
	public virtual void Start() {
		Refresh();
		StartCoroutine(Idle());
	}
	
	public virtual IEnumerator Idle() {
		while (true) 
		{
			yield return new WaitForSeconds(0.2f);
			Refresh();
		}
	}

	public virtual void Refresh() {
		if (Settings.planeIndex == planeIndex) return;
		for (int i = 0; i < planeInfo.Length; i++) 
		{
			planeInfo[i].SetActive(false);
		}
		if (Settings.planeIndex > -1) 
		{
			// The index must be below planeInfo.Length.
			planeInfo[Settings.planeIndex].SetActive(true);
		}
		planeIndex = Settings.planeIndex;
	}
}
