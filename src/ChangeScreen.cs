/*
 * On click, plays the menu sound, swaps Screen1 for Screen2, and hides or shows whichever arrow
 * objects are assigned.
 */
using UnityEngine;

public class ChangeScreen : MonoBehaviour
{
	public GameObject Screen1, Screen2, ArrowToHide, ArrowToHide2, ArrowToShow;

	public void OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		Screen1.SetActive(false);
		Screen2.SetActive(true);
		if(ArrowToHide != null) ArrowToHide.SetActive (false);
		if(ArrowToHide2 != null && ArrowToHide2) ArrowToHide2.SetActive (false);
		if(ArrowToShow != null) ArrowToShow.SetActive (true);
	}
}
