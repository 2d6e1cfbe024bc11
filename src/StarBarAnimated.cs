/*
 * Animated star bar for the finished mission. Refresh reads stars for MissionIndex minus one,
 * because EndMission has already advanced the index, and starts one coroutine per star. Star i
 * updates after delay*(i+1) seconds, which is 1, 2 and 3 seconds with delay 1. Each star then
 * spawns a particle that is removed after 2 seconds and plays the sound.
 */
using UnityEngine;
using System.Collections;

public class StarBarAnimated : StarBar
{
	public float delay = 1.0f;
	public GameObject particle;
	public AudioSource audioSource;
	private int starCount;
	
	[ContextMenu("Refresh")]
	public override void Refresh ()
	{
		starCount = ProgressManager.GetStars(PlayerPrefs.GetInt("MissionIndex", 0) - 1, Settings.gameMode);
			
		for(int i = 0; i < 3; i ++)  //each star
			StartCoroutine(ShowStar(i));
	}
	
	public IEnumerator ShowStar(int i)
	{
		yield return new WaitForSeconds(delay * (i + 1));
		
		stars[i].renderer.material = i < starCount ? materialActive : materialInactive;
			
		//show particle	
		if(particle)
		{
			GameObject go = (GameObject)Instantiate(particle, stars[i].transform.position, stars[i].transform.rotation);
			Destroy(go, 2.0f);
		}
		
		//play sound
		if(audioSource)
			audioSource.Play();
	}
	
	public void OnEnable ()
	{
		// The animation restarts every time the object is enabled.
		Refresh();
	}
}
