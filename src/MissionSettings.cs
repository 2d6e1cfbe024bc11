/*
 * Links the settings menu to the static Settings store. Start copies the saved values into the
 * clouds object, the AudioListener volume and a normalised sensitivity. Each setter writes one
 * value back and calls Settings.Save.
 */
using UnityEngine;

public class MissionSettings : MonoBehaviour {	

	
	public GameObject clouds;
	public float soundVolume = 1;
	public float inputSensivity = 0.5f;	
	
	static public float minSensivity = 2f;
	static public float maxSensivity = 4f;
	
	void Start () 
	{
		Settings.Load();
		if(clouds)	clouds.SetActive(Settings.clouds);
		AudioListener.volume = Settings.volume;	
		soundVolume = Settings.volume;
		// Maps accSensitivity from the 2–4 range onto 0–1, so 3 becomes 0.5. SetSensivity applies
		// the inverse, so 0.5 maps back to 3. Nothing clamps the value, so inputs outside 2–4 give
		// results outside 0–1.
		inputSensivity = (Settings.accSensitivity-minSensivity)/(maxSensivity-minSensivity);
	}
	
	public void CloudsOn()
	{
		if(clouds)	clouds.SetActive(true);
		Settings.clouds = true;
		Settings.Save();
	}
	public void CloudsOff()
	{
		if(clouds)	clouds.SetActive(false);	
		Settings.clouds = false;
		Settings.Save();
	}
	
	public void SetClouds(int value)
	{
		// Any positive value turns clouds on, and zero or a negative value turns them off.
		bool c = value > 0 ? true : false;
		if(clouds)	clouds.SetActive(c);	
		Settings.clouds = c;
		Settings.Save();
	}
	
	public void SoundOn()
	{
		soundVolume = 1;
		AudioListener.volume = soundVolume;	
		Settings.volume = soundVolume;
		Settings.Save();
	}
	
	public void SoundOff()
	{
		soundVolume = 0;
		AudioListener.volume = soundVolume;	
		Settings.volume = soundVolume;
		Settings.Save();
	}
	
	public void SetSound(float value)
	{
		soundVolume = value;
		AudioListener.volume = value;	
		Settings.volume = value;
		Settings.Save();
	}
	
	public void SetSensivity(float value)
	{
		inputSensivity = value;	
		Settings.accSensitivity = inputSensivity*(maxSensivity-minSensivity)+minSensivity;
		Settings.Save();
	}
	
	public void ControlsA()
	{
		Settings.controls = 1;
		Settings.Save();
	}
	
	public void ControlsT()
	{
		Settings.controls = 2;
		Settings.Save();
	}
	
	void Update()
	{
	}
}
