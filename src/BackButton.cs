/*
 * On Escape, restores normal time and loads levelToLoad, or quits when levelToLoad is negative.
 */
using UnityEngine;

[System.Serializable]
public class BackButton : MonoBehaviour
{
	public int levelToLoad;
	
	public BackButton() {
		levelToLoad = -1;
	}
	
	public virtual void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Time scale survives level loads, so a paused game would otherwise stay frozen.
			Time.timeScale = 1;
			if (levelToLoad > -1) {
				Application.LoadLevel(levelToLoad);
			} else {
				Application.Quit();
			}
		}
	}
}
