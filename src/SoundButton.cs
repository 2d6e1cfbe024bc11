/*
 * Sound toggle. Start shows the pointer when sound is on, and a click flips the setting, saves it
 * and updates the pointer.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour 
{
	private bool isOn = true;
	public GameObject pointer;
	
	public void Start () 
	{
		isOn = Settings.GetSound();
		pointer.SetActive(isOn);
	}
	
	public void OnMouseDown () 
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		isOn = !isOn;
		Settings.SetSound(isOn);
		pointer.SetActive(isOn);
	}
}
