/*
 * Plays a random clip at start. Then, every two seconds, it starts another random clip, which may
 * repeat, when play is set and nothing is playing. MusicOnOff toggles play and pauses or resumes
 * the current clip.
 */
using System.Collections;

using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioClip[] clip;
	private int index;
	
	public bool play = true;
	
	void Start () {
		index = Random.Range(0, clip.Length);
		audio.clip = clip[index];
		audio.Play();
		
		StartCoroutine(Idle());
	}
	
	public IEnumerator Idle()
	{
		while(true)
		{			
			if(play && !audio.isPlaying)
			{
				index = Random.Range(0, clip.Length);
				audio.clip = clip[index];
				audio.Play();
			}
			
			yield return new WaitForSeconds(2);
		}
	}
	
	public void MusicOnOff()
	{
		play = !play;
		if(play)	audio.Play();
		else 		audio.Pause();
	}
}
