/*
 * Shared sound player: Play uses the SOUND_ID value as an index into audioSources and plays only
 * when sound is enabled.
 */
using UnityEngine;

public class GlobalAudio : MonoBehaviour 
{
	public AudioSource[] audioSources;
	[System.NonSerialized]
	static public GlobalAudio instance;
	
	public void Awake ()
	{
		instance = this;
	}
	
	public void Play (SOUND_ID sound)
	{
		if(Settings.GetSound())
			audioSources[(int) sound].Play();
	}
}
