/*
 * Inspector context-menu action that stores the given star count for a mission and game mode.
 */
using UnityEngine;

public class DebugStars : MonoBehaviour {

	public int mission;
	public int stars = 3;
	public GameMode gameMode;

	[ContextMenu("SetStars")]
	public void SetStars() {
		ProgressManager.SetStars(mission, stars, gameMode);
	}

}
