/*
 * Hides itself when the stored MissionIndex is 20. On click, plays the menu sound, fades out and
 * loads missionTemplate while MissionIndex is below 5, otherwise sets showLite and loads hangar.
 */
using System;
using UnityEngine;

[Serializable]
public class NextMissionButton2D : MonoBehaviour
{
	public NextMissionButton2D()
	{
	}

	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("MissionIndex", 0) == 20)
		{
			this.gameObject.SetActive(false);
		}
	}

	public virtual void OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		((FadeInOut)FindObjectOfType(typeof(FadeInOut))).FadeOut(1.1f);
		// Example: index 4 loads missionTemplate, and index 5 loads hangar.
		if (PlayerPrefs.GetInt("MissionIndex", 0) < 5)
		{
			StartCoroutine_Auto(SceneLoader.Load("missionTemplate", 1f));
		}
		else
		{
			Settings.showLite = true;
			StartCoroutine_Auto(SceneLoader.Load("hangar", 1f));
		}
	}

	public virtual void Main()
	{
	}
}
