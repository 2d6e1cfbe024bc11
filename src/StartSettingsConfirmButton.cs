/*
 * Confirm button for the start settings screen. Awake destroys both full settings screens and
 * keeps one lite screen: the start one when showLite is on or no mode is saved, otherwise the
 * regular one. A click stores arcade if no mode exists, fades out and loads the hangar after 1
 * second.
 */
using UnityEngine;

public class StartSettingsConfirmButton : MonoBehaviour
{
    public GameObject startSettingScreen;
    public GameObject startSettingScreenLite;
    public GameObject settingScreen;
    public GameObject settingScreenLite;

    public void Awake () 
    {
		Destroy(settingScreen);
		Destroy(startSettingScreen);
		
		Debug.Log("Awake: " + gameObject.name + ", parent: " + transform.parent.name);
		
		if(Settings.showLite || !PlayerPrefs.HasKey("GameMode"))
			Destroy(settingScreenLite);
		else
			Destroy(startSettingScreenLite);
    }

    public void OnMouseDown () 
    {
        GlobalAudio.instance.Play(SOUND_ID.MENU_BUTTON);
        
		if(!PlayerPrefs.HasKey("GameMode"))
		{
			// Once the key exists and showLite is off, Awake keeps the regular lite screen instead
			// of the start one.
			PlayerPrefs.SetInt("GameMode", 0);
			PlayerPrefs.Save();
		}
		
		((FadeInOut) FindObjectOfType(typeof(FadeInOut))).FadeOut(1.1f);
		StartCoroutine(SceneLoader.Load("hangar", 1.0f));
    }
}
