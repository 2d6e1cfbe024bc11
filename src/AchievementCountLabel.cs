/*
 * Once at start, sets this object's TextMesh to completed over total, such as 3 / 12.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCountLabel : MonoBehaviour
{
	void Start () {
	(this.GetComponent (typeof(TextMesh)) as TextMesh).text = AchievementManager.Instance().CompletedCount() + " / " + AchievementManager.Instance().AchievementCount();
	}
}
