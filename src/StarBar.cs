/*
 * Shows three stars: star i gets the active material when i is below the stored star count for the
 * current MissionIndex and mode. Refresh can also be run from the inspector context menu.
 */
using UnityEngine;

public class StarBar : MonoBehaviour 
{
	public GameObject[] stars;
	public Material materialActive;
	public Material materialInactive;
	
	[ContextMenu("Refresh")]
	public virtual void Refresh ()
	{
		int starCount = ProgressManager.GetStars(PlayerPrefs.GetInt("MissionIndex", 0), Settings.gameMode);
		
		for(int i = 0; i < 3; i ++)  //each star
			stars[i].renderer.material = i < starCount ? materialActive : materialInactive;
	}
}
