/*
 * Shows a page for delay seconds, then activates otherPage and hides itself. Two pages that point
 * at each other keep alternating.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AchievementPage : MonoBehaviour
{
	public GameObject otherPage;
	public float delay;
	
	public AchievementPage() {
		delay = 5f;
	}
	
	/// <summary>
	/// Runs on every activation. Deactivating the object stops the coroutine, so a page hidden
	/// early does not switch.
	/// </summary>
	public virtual void OnEnable() {
		StartCoroutine(Turn());
	}
	
	public virtual IEnumerator Turn() {
		yield return new WaitForSeconds(delay);
		if (otherPage != null)
			otherPage.SetActive(true);
		gameObject.SetActive(false);
	}
}
