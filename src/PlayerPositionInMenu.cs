/*
 * Moves the player between a calibration spot and the menu spot, fading around each jump. Start
 * places it at once, choosing the calibration spot only in 3D mode before Callibrated3D is saved.
 * StartMenu and StartCallibration are coroutines that fade out, wait time seconds, move the
 * player, then fade back in.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerPositionInMenu : MonoBehaviour
{

	public GameObject posCal;
	public GameObject posMenu;
	public Transform player;
	
	public float time = 0.3f;
	/// <summary>
	/// Set while a move runs, so a second call in that window returns at once.
	/// </summary>
	public bool blocked;

	// Use this for initialization
	public virtual void  Start()
	{
		if (Settings.mode3D && !PlayerPrefs.HasKey("Callibrated3D"))
			player.position = posCal.transform.position;
		else
			player.position = posMenu.transform.position;
		// The two markers are only read for their positions, so they are hidden.
		posCal.SetActive(false);
		posMenu.SetActive(false);
	}
	
	public virtual IEnumerator StartMenu()
	{
		if (blocked)
			yield break;
		blocked = true;
		((FadeInOut)this.gameObject.GetComponent(typeof(FadeInOut))).FadeOut(time + 0.05f);
		yield return new WaitForSeconds(time);
		player.position = posMenu.transform.position;
		((FadeInOut)this.gameObject.GetComponent(typeof(FadeInOut))).FadeIn(time);
		blocked = false;
		// Reaching the menu marks calibration done, so later Starts open at the menu.
		PlayerPrefs.SetInt("Callibrated3D", 1);
	}
	
	public virtual IEnumerator StartCallibration()
	{
		Debug.Log("StartCallibration==============================================");
		if (blocked)
			yield break;
		blocked = true;
		((FadeInOut)this.gameObject.GetComponent(typeof(FadeInOut))).FadeOut(time + 0.05f);
		yield return new WaitForSeconds(time);
		player.position = posCal.transform.position;
		((FadeInOut)this.gameObject.GetComponent(typeof(FadeInOut))).FadeIn(time);
		blocked = false;
	}
	
	public virtual void  Main()
	{
	}
}
