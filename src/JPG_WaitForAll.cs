/*
 * Polls each frame until every non-null JPG_Load_to_material in loadings reports done, waits three
 * more seconds, then loads scene asynchronously, using SceneLoader.sceneToLoad when scene is
 * empty.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class JPG_WaitForAll : MonoBehaviour
{
	public JPG_Load_to_material[] loadings;

	public string scene;

	public JPG_WaitForAll()
	{
		scene = "hangar";
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(Load());
	}

	public virtual IEnumerator Load()
	{
		while (!IsAllLoaded())
		{
			yield return null;
		}
		yield return new WaitForSeconds(3f);
		AsyncOperation o = Application.LoadLevelAsync((this.scene.Length == 0) ? SceneLoader.sceneToLoad : this.scene);
		yield return o;
	}

	public virtual bool IsAllLoaded()
	{
		foreach (JPG_Load_to_material item in loadings)
		{
			// Null entries are skipped, so an empty or all-null array counts as loaded at once.
			if (item == null)
			{
				continue;
			}
			if (!item.done)
			{
				return false;
			}
		}
		return true;
	}

	public virtual void Main()
	{
	}
}
