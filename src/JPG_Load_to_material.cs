/*
 * Loads an image from StreamingAssets into a new texture and assigns it to every listed material,
 * keeping this object alive across scene loads. A static loading flag shared by all instances lets
 * one load run at a time while the others wait frame by frame. Start saves the original textures,
 * which are put back on quit. done is set once the texture is in place, which JPG_WaitForAll
 * polls.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

[Serializable]
public class JPG_Load_to_material : MonoBehaviour
{
	public string fileName;

	public bool mipmaps;

	public Material[] material;

	private Texture[] oldTex;

	[NonSerialized]
	public static bool loading;

	private string lastName;

	public bool done;

	public JPG_Load_to_material()
	{
		mipmaps = true;
		lastName = string.Empty;
	}

	static JPG_Load_to_material()
	{
		loading = false;
	}

	public virtual void Start()
	{
		DontDestroyOnLoad(this.gameObject);
		// The saved textures are what OnApplicationQuit restores.
		oldTex = new Texture[material.Length];
		for (int i = 0; i < material.Length; i++)
		{
			oldTex[i] = material[i].mainTexture;
		}
		StartCoroutine_Auto(LoadJPG(fileName));
	}

	public virtual IEnumerator LoadJPG(string fName)
	{
		while (loading)
		{
			yield return null;
		}
		Debug.Log("Loading: " + fName + "   " + Time.time);
		loading = true;
		string str = Path.Combine(Application.streamingAssetsPath, fName);
		WWW www = new WWW(str);
		yield return www;
		// LoadImageIntoTexture resizes the texture to the image, so 32x32 is only the starting
		// size.
		Texture2D texture2D = new Texture2D(32, 32, TextureFormat.ARGB32, mipmaps);
		www.LoadImageIntoTexture(texture2D);
		for (int i = 0; i < material.Length; i++)
		{
			material[i].mainTexture = texture2D;
		}
		Debug.Log("Loaded: " + fName + "   " + Time.time);
		// Extra frames pass around Dispose before the flag is released to the next waiting load.
		yield return null;
		www.Dispose();
		yield return null;
		yield return null;
		loading = false;
		done = true;
		Resources.UnloadUnusedAssets();
	}

	public virtual void OnApplicationQuit()
	{
		for (int i = 0; i < material.Length; i++)
		{
			material[i].mainTexture = oldTex[i];
		}
	}

	public virtual void Main()
	{
	}
}
