using UnityEngine;

public class MissionSettings : MonoBehaviour {	

	
	public GameObject clouds;
	public float soundVolume = 1;
	public float inputSensivity = 0.5f;	
	
	static public float minSensivity = 2f;
	static public float maxSensivity = 4f;
	
	void Start () 
	{
		if(clouds)	clouds.SetActive(Settings.clouds);
		AudioListener.volume = Settings.volume;	
		soundVolume = Settings.volume;
		// Maps accSensitivity from 2..4 to 0..1, e.g. 3 becomes 0.5; SetSensivity applies the
		// inverse.
		inputSensivity = (Settings.accSensitivity-minSensivity)/(maxSensivity-minSensivity);
	}
	
	public void CloudsOn()
	{
		if(clouds)	clouds.SetActive(true);
		Settings.clouds = true;
	}
	public void CloudsOff()
	{
		if(clouds)	clouds.SetActive(false);	
		Settings.clouds = false;
	}
	
	public void SetClouds(int value)
	{
		// Any positive value turns clouds on; zero or negative turns them off.
		bool c = value > 0 ? true : false;
		if(clouds)	clouds.SetActive(c);	
		Settings.clouds = c;
	}
	
	public void SoundOn()
	{
		soundVolume = 1;
		AudioListener.volume = soundVolume;	
		Settings.volume = soundVolume;
	}
	
	public void SoundOff()
	{
		soundVolume = 0;
		AudioListener.volume = soundVolume;	
		Settings.volume = soundVolume;
	}
	
	public void SetSound(float value)
	{
		soundVolume = value;
		AudioListener.volume = value;	
		Settings.volume = value;
	}
	
	public void SetSensivity(float value)
	{
		inputSensivity = value;	
		Settings.accSensitivity = inputSensivity*(maxSensivity-minSensivity)+minSensivity;
	}
	
	public void ControlsA()
	{
		Settings.controls = 1;
	}
	
	public void ControlsT()
	{
		Settings.controls = 2;
	}
	
	void Update()
	{
	}
}
