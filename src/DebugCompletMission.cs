/*
 * Inspector context-menu action that runs PlanesManager's end-of-mission coroutine on this
 * component.
 */
using UnityEngine;

public class DebugCompletMission : MonoBehaviour {

	[ContextMenu("CompleteMission")]
	public void CompleteMission() {
		StartCoroutine(PlanesManager.instance.EndMission());
	}

}
