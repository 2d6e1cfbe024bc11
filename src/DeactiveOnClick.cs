/*
 * Plays an alert on start; a click deactivates the listed objects, which default to this object
 * when the list is empty.
 */
using UnityEngine;

public class DeactiveOnClick : MonoBehaviour {
	public GameObject[] objects;

	public void Start (){
		if(objects.Length == 0)
		{
			objects = new GameObject[1];
			objects[0] = gameObject;
		}
		GlobalAudio.instance.Play(SOUND_ID.ALERT_2);
	}
	
	public void OnMouseDown () {
		foreach(GameObject go in objects)
			go.SetActive(false);

		GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
	}
}
