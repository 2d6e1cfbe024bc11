/*
 * Loads an image from StreamingAssets onto this object's renderer material, one load at a time
 * across all instances through the static loading flag. lastName holds the last requested file, so
 * a repeat request only shows the renderer again; JPG_Reset clears it to force a reload. The
 * renderer stays hidden while a new image waits and downloads. holdsLoading marks the instance
 * that owns the flag so OnDestroy can release it.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

[Serializable]
public class JPG_load_to_object : MonoBehaviour
{
	[NonSerialized]
	public static bool loading;

	public string fileName;

	public bool loadOnStart;

	private string lastName;

	private bool holdsLoading;

	public JPG_load_to_object()
	{
		fileName = string.Empty;
		loadOnStart = true;
		lastName = string.Empty;
	}

	static JPG_load_to_object()
	{
		loading = false;
	}

	public virtual void Start()
	{
		if (loadOnStart && !string.IsNullOrEmpty(fileName))
		{
			StartCoroutine_Auto(JPG_Load(fileName));
		}
	}

	public virtual void JPG_Reset()
	{
		lastName = string.Empty;
	}

	/// <summary>
	/// An unchanged name is shown at once; otherwise waits delay seconds, then starts the main load
	/// as its own coroutine.
	/// </summary>
	public virtual IEnumerator JPG_Load(string fName, float delay)
	{
		if (fName == lastName)
		{
			this.gameObject.renderer.enabled = true;
			yield break;
		}
		yield return new WaitForSeconds(delay);
		StartCoroutine_Auto(JPG_Load(fName));
	}

	public virtual IEnumerator JPG_Load(string fName)
	{
		if (fName == lastName)
		{
			this.gameObject.renderer.enabled = true;
			yield break;
		}
		// lastName keeps the name before lowercasing, so repeats are compared with the caller's
		// spelling.
		lastName = fName;
		fName = fName.ToLower();
		this.gameObject.renderer.enabled = false;
		// Waits a frame at a time while another instance holds the flag.
		while (loading)
		{
			yield return null;
		}
		Debug.Log("Loading: " + fName);
		loading = true;
		holdsLoading = true;
		string str = Path.Combine(Application.streamingAssetsPath, fName);
		WWW www = new WWW(str);
		yield return www;
		this.gameObject.renderer.enabled = true;
		this.gameObject.renderer.material.mainTexture = www.texture;
		Debug.Log("Loaded: " + fName);
		// Extra frames pass around Dispose before the flag is freed for the next waiting load.
		yield return null;
		www.Dispose();
		yield return null;
		yield return null;
		loading = false;
		holdsLoading = false;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// A load cut off by a destroy or a scene change frees the flag for the loads waiting on it.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (holdsLoading)
			loading = false;
	}

	public virtual void Main()
	{
	}
}
