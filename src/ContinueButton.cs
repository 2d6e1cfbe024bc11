/*
 * Resumes play: Execute hides the menu, restores time scale and the pause flag, turns plane sounds
 * on, and shows the hidable GUI. Touches are projected through the GUI2D camera at depth 3 and
 * tested against this box's bounds.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour {

	public GameObject MenuToHide;
	public BoxCollider collid;

	public void Awake() 
	{
		collid = (BoxCollider)GetComponent(typeof(BoxCollider));
	}

	public void Update() 
	{
		foreach(Touch pos in Input.touches)
		{
			Camera cam = GUI2D.instance.camera;
			Vector3 v = cam.ScreenToWorldPoint(new Vector3(pos.position.x, pos.position.y, 3));
			if(collid.bounds.Contains(v))
			{		
				Execute();
				break;
			}
		}
	}
	
	public void OnMouseDown() 
	{
		// Mouse clicks act only in the Windows editor; devices rely on the touch test in Update.
		if(Application.platform == RuntimePlatform.WindowsEditor)
			Execute();
	}

	public void Execute() 
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		MenuToHide.SetActive(false);
		Time.timeScale = 1;
		Settings.pause = false;
		PlanesManager.TurnAllSounds(true);
		GUI2D.instance.hidable.SetActive(true);
	}
}
