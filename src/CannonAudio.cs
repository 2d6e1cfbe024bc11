/*
 * Mirrors a Cannon's state into audio each frame. The shooting and reload sources are started or
 * stopped to match the cannon's flags, and both are silenced while paused. When sound is off in
 * Settings, Awake removes the component.
 */
using UnityEngine;

public class CannonAudio : MonoBehaviour 
{
	public AudioSource shootingAudio;
	public AudioSource realoadingAudio;
	public AudioSource emptyAmmoAudio;
	
	public Cannon cannon;
	
	private bool isEmptyReady = true;

	public void Awake ()
	{
		if(Settings.GetSound())
  		{
			if (cannon == null)
				cannon = (Cannon) GetComponent(typeof(Cannon));
		}
		else
			Destroy(this);
	}

	public void Update () 
	{
		// No cannon sound changes during the first second after a level loads.
		if(Time.timeSinceLevelLoad < 1.0f)
			return;
	
		if (shootingAudio) 
		{
			bool isShoot = cannon.IsShootingAudio() && !Settings.pause;
			
			if(shootingAudio.isPlaying != isShoot)
				if(isShoot)
					shootingAudio.Play();
			    else
					shootingAudio.Stop();
		}
		
		if (realoadingAudio) 
		{
			bool isReload = cannon.IsReloadingAudio() && !Settings.pause;

			if(realoadingAudio.isPlaying != isReload)
				if(isReload)
					realoadingAudio.Play();
			    else
				    realoadingAudio.Stop();
		}
		
		if (emptyAmmoAudio) 
		{
			if(cannon.ammo == 0)
			{
				// The latch plays the empty cue once when ammo hits zero and re-arms only after
				// ammo becomes nonzero again.
				if(isEmptyReady)
				{
					emptyAmmoAudio.Play();
					isEmptyReady = false;
				}
			}
			else
				isEmptyReady = true;
		}
	}
}
