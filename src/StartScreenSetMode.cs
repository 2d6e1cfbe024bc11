/*
 * Mode toggle for the start screen that also shows the matching mode description. Start restores
 * the saved GameMode, with arcade (0) as the default. A click selects the clicked button's mode,
 * updates highlights and descriptions, and saves the choice. Unlike SetMode, it does not refresh
 * stars or missions.
 */
using UnityEngine;

public class StartScreenSetMode : MonoBehaviour 
{
	public GameObject arcadeDescription;
	public GameObject simulatorDescription;
	public GameObject arcade;
	public GameObject simulator;
	public GameObject arcadeActive;
	public GameObject simulatorActive;
	
	public void Start () 
	{
		bool isArcade = PlayerPrefs.GetInt("GameMode", 0) == 0;
		Settings.gameMode = isArcade ? GameMode.Arcade : GameMode.Simulator;
		
		arcadeActive.SetActive(isArcade);
		simulatorActive.SetActive(!isArcade);
		
		arcadeDescription.SetActive(isArcade);
		simulatorDescription.SetActive(!isArcade);
	}
	
	public void OnMouseDown () 
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		
		arcadeActive.SetActive(arcade == gameObject);
		arcadeDescription.SetActive(arcade == gameObject);
		simulatorActive.SetActive(simulator == gameObject);
		simulatorDescription.SetActive(simulator == gameObject);
		
		Settings.gameMode = (arcade == gameObject ? GameMode.Arcade : GameMode.Simulator);
		
		// Saving creates the GameMode key that StartSettingsConfirmButton checks to tell whether a
		// mode has been chosen.
		PlayerPrefs.SetInt("GameMode", (arcade == gameObject ? 0 : 1));
		PlayerPrefs.Save();
	}
}
