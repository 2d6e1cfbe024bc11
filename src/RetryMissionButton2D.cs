/*
 * On click, plays the menu sound, fades out over 1.1 seconds and loads missionTemplate through
 * SceneLoader.Load.
 */
using System;
using UnityEngine;

[Serializable]
public class RetryMissionButton2D : MonoBehaviour
{
	public RetryMissionButton2D()
	{
	}

	public virtual void OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		((FadeInOut)FindObjectOfType(typeof(FadeInOut))).FadeOut(1.1f);
		StartCoroutine_Auto(SceneLoader.Load("missionTemplate", 1f));
	}

	public virtual void Main()
	{
	}
}
