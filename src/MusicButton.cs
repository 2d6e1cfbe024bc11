/*
 * Toggles music on click. It flips the saved music flag, shows the pointer while music is on and
 * starts or stops PlayMusic; Start restores the saved state.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour 
{	
	bool isOn = true;
	public GameObject pointer;
	
	void Start () 
	{
		isOn = Settings.GetMusic();	
		pointer.SetActive(isOn);
	}
	
	public void OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		
		isOn = !isOn;
		Settings.SetMusic(isOn);
		pointer.SetActive(isOn);
		
		if(isOn)
			PlayMusic.instance.Play();
		else
			PlayMusic.instance.Stop();
	}
}
