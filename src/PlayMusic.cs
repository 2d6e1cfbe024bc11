/*
 * At Start, plays one randomly picked music track if music is enabled. The volume of all tracks
 * fades from 0 to 1 over two seconds, at 0.5 per second. instance holds the most recent object to
 * run Awake.
 */
using UnityEngine;

public class PlayMusic:MonoBehaviour 
{
	public AudioSource[] audioSources;
	[System.NonSerialized]
	static public PlayMusic instance;
	
	private float currVolume;
	private float volumeSpeed = 0.5f;  //audio fade per sec
	
	public void Awake ()
	{
		instance = this;
	}

	public void Start () 
	{
		if(Settings.GetMusic())
			Play();
	}
	
	public void Play()
	{
		audioSources[Random.Range(0, audioSources.Length)].Play();
	}
	
	public void Stop()
	{
		foreach(AudioSource a in audioSources)
			a.Stop();
	}
	
	public void Update() 
	{
		// Once currVolume reaches 1, volumes are no longer written each frame.
		if(currVolume < 1.0f)
		{
			currVolume += Time.deltaTime * volumeSpeed;
			currVolume = Mathf.Min(1.0f, currVolume);
			
			foreach(AudioSource a in audioSources)
				a.volume = currVolume;  //set fade
		}
	}
}
