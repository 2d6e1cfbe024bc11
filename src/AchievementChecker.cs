/*
 * Half a second after start, activates the popup if AchievementManager's Show returns true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AchievementChecker : MonoBehaviour
{
	public GameObject achievementPopup;

	void Start() {
		StartCoroutine (Check());
	}

	IEnumerator Check() {
		yield return new WaitForSeconds (0.5f);
		AchievementManager am = AchievementManager.Instance();
		if(am.Show()) achievementPopup.SetActive(true);
	}
}
