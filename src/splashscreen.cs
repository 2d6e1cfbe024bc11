/*
 * Shows a splash by fading guiObject's alpha in and then out, and loads nextscene afterwards.
 * Start makes it transparent, waits 0.5 seconds, runs each fade to completion with 0.25 second
 * pauses between them, and only then loads the level.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class splashscreen : MonoBehaviour
{
	public GUITexture guiObject;

	public float fadeTime;

	public string nextscene;

	public splashscreen()
	{
		fadeTime = 1f;
		nextscene = "demoscene";
	}

	public virtual IEnumerator Start()
	{
		Color color = guiObject.color;
		color.a = 0f;
		guiObject.color = color;
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.In));
		yield return new WaitForSeconds(0.25f);
		yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.Out));
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(nextscene);
	}

	public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
	{
		float start = (fadeType != Fade.In) ? 1f : 0f;
		float end = (fadeType == Fade.In) ? 1f : 0f;
		float progress = 0f;
		// progress rises by deltaTime divided by timer each frame, so a fade takes about timer
		// seconds; with 1 second and 60 frames per second, that is about 60 frames.
		float step = 1f / timer;
		while (progress < 1f)
		{
			progress += step * Time.deltaTime;
			Color color = guiObject.color;
			// Alpha is halved, so a fade in peaks at 0.5 and a fade out starts there.
			color.a = Mathf.Lerp(start, end, progress) * 0.5f;
			guiObject.color = color;
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
