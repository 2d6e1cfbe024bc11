/*
 * Opens the pause menu when a touch lands inside this object's collider, or on a mouse click in
 * the Windows editor. Execute shows Menu, sets timeScale to 0, sets Settings.pause, mutes plane
 * sounds and hides the icons.
 */
using UnityEngine;

public class NoteMenu : MonoBehaviour {

	public GameObject Menu;
	public BoxCollider collid;	
	
	
	public void Awake()
	{		
		collid = (BoxCollider)GetComponent(typeof(BoxCollider));
	}
	
	public void Update()
	{
		foreach (Touch touch in Input.touches)
		{			
			Camera c = GUI2D.instance.camera;
	        // Each touch is projected at depth 3 through the GUI2D camera and tested against the
	        // collider's bounds. The loop stops after the first hit.
	        Vector3 pos = c.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 3));
	        		
	        if(collid.bounds.Contains(pos))
			{
				Execute();
				break;
			}
		}
	}
	
	public void OnMouseDown()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
			Execute();
	}
	
	public void Execute()
	{
		// An already open menu makes repeat calls do nothing, which matters because a held touch
		// reaches Execute on every frame.
		if(Menu.activeSelf)	
			return;		

		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		Menu.SetActive(true);
		Time.timeScale = 0.0F;
		Settings.pause = true;
		PlanesManager.TurnAllSounds(false);
		
		PlanesManager.instance.HideIconsGUI();
	}
}
