/*
 * Plays an Airplane's engine, dive and engine-off sounds each frame. The engine loop fades in at
 * volumeSpeed per second up to targetVolume and follows airplane.EngineAudio(). The dive sound
 * plays at full volume while GoingDown() is true and fades out afterwards. The off cue plays once
 * each time the engine turns off.
 */
using UnityEngine;

public class EngineAudio : MonoBehaviour 
{
	public Airplane airplane;
	public AudioSource engineAudio;
	public AudioSource downAudio;
	public AudioSource offAudio;
	
	private bool isOffReady = true;
	private float soundDump = 0.5f;   //sec1
	public float targetVolume = 1.0f;
	private float volumeSpeed = 1.0f;
	private float currVolume;
	
	public void Awake ()
	{
		if(Settings.GetSound())
  		{
			if (airplane == null)
				airplane = (Airplane) GetComponent(typeof(Airplane));
		}
		else
		{
			// Destroy(this) removes only this component, so a source that is already playing is
			// stopped first.
			if(engineAudio)
				engineAudio.Stop();
		
			Destroy(this);
		}
	}

	public void Update () 
	{
		if (engineAudio) {
			currVolume += Time.deltaTime * volumeSpeed;
			currVolume = Mathf.Min(currVolume, targetVolume);

			engineAudio.volume = currVolume;

			bool isEngine = airplane.EngineAudio() && !Settings.pause;
			
			if(engineAudio.isPlaying != isEngine)
				if(isEngine)
					engineAudio.Play();
			    else
				    engineAudio.Stop();
		}
		
		if (downAudio) 
		{
			bool isDown = airplane.GoingDown() && !Settings.pause && Time.timeSinceLevelLoad > 1.0f;
			
			if(!downAudio.isPlaying)
				if(isDown)
					downAudio.Play();
			
			if(isDown)
				downAudio.volume = 1.0f;
			else
			{
				// At 0.5 per second, a full-volume dive sound reaches zero and stops after 2
				// seconds.
				downAudio.volume -= Time.deltaTime * soundDump;
				
				if(downAudio.volume <= 0)
					downAudio.Stop();
			}
		}

		if (offAudio) 
		{
			if(!airplane.IsEngineOn())
			{
				if(isOffReady)
				{
					offAudio.Play();
					isOffReady = false;
				}
			}
			else
				isOffReady = true;
		}
	}
}
