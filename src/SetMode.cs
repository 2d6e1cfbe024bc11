/*
 * Mode toggle script for both the arcade and simulator buttons. Start restores the saved GameMode
 * (0 is arcade and also the default, 1 is simulator) and highlights it. A click selects the
 * clicked button's mode, saves it, and refreshes the star bar and missions for that mode.
 */
using UnityEngine;

public class SetMode : MonoBehaviour 
{
	public StarBar starBar;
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
	}
	
	public void OnMouseDown () 
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		
		// Each button compares itself with arcade and simulator, so the same script serves both
		// buttons.
		arcadeActive.SetActive(arcade == gameObject);
		simulatorActive.SetActive(simulator == gameObject);

		Settings.gameMode = (arcade == gameObject ? GameMode.Arcade : GameMode.Simulator);
		
		PlayerPrefs.SetInt("GameMode", (arcade == gameObject ? 0 : 1));
		PlayerPrefs.Save();
		
		starBar.Refresh();
		MissionManager.instance.UpdateMissions();
	}
}
