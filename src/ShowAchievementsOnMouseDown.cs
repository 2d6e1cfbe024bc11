/*
 * Opens the achievements screen through MyGPGS when this object is clicked.
 */
using UnityEngine;

public class ShowAchievementsOnMouseDown:MonoBehaviour 
{
	public void OnMouseDown () 
	{
		MyGPGS.Instance.ShowAchievements();
	}
}
