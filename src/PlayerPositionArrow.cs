/*
 * Clickable menu arrow for non-3D mode. A click plays the menu sound, sets PlayerPositionsInMenu's
 * target transform, and starts that component's coroutine that swaps the visible arrow group to
 * targetScreen.
 */
using UnityEngine;
[System.Serializable]
public class PlayerPositionArrow : MonoBehaviour
{

	public PlayerPositionsInMenu playerPosition;
	public Transform targetPosition;
	
	public GameObject targetScreen;

	// Use this for initialization
	public virtual void  Start()
	{
		if(Settings.mode3D)
			Destroy(gameObject);
	}
	
	public virtual void  OnMouseDown()
	{
		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
		playerPosition.targetPosition = targetPosition;
		playerPosition.StartCoroutine(playerPosition.SetArrowGroup(targetScreen));
	}
	
	public virtual void  Main()
	{
	}
}
