/*
 * On click, plays the menu sound, sets time scale back to 1, fades out over 1.1 seconds and loads
 * credits_hangar when the stored MissionIndex is 20, otherwise hangar.
 */
using System;
using UnityEngine;

[Serializable]
public class BackToMenuButton2D : MonoBehaviour
{
	public BackToMenuButton2D()
	{
	}

	public virtual void OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		Time.timeScale = 1f;
		((FadeInOut)FindObjectOfType(typeof(FadeInOut))).FadeOut(1.1f);
		Settings.showLite = true;
		StartCoroutine_Auto(SceneLoader.Load((PlayerPrefs.GetInt("MissionIndex", 0) == 20) ? "credits_hangar" : "hangar", 1f));
	}

	public virtual void Main()
	{
	}
}
