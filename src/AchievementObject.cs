/*
 * Sets up one achievement tile once, when it starts. A completed achievement keeps its pointer
 * child and hides the count; any other hides the pointer and shows progress over target.
 */
using UnityEngine;

[System.Serializable]
public class AchievementObject : MonoBehaviour
{
	public string achievementId;
	
	public AchievementObject() {
		achievementId = string.Empty;
	}
	
	public virtual void Start() {
		// Both children must exist under these exact names, and achievementId must be a manager
		// key, or Start throws.
		GameObject pointer = transform.FindChild("Pointer").gameObject;
		TextMesh achievementContentCount = (TextMesh)transform.FindChild("AchievementContentCount").GetComponent(typeof(TextMesh));
		Achievement achievement = AchievementManager.Instance().GetAchievement(achievementId);
		if (achievement.IsCompleted()) {
			achievementContentCount.gameObject.SetActive(false);
		} else {
			pointer.SetActive(false);
			// For example, progress 3 of 10 shows "3/10". The text is not refreshed after Start.
			achievementContentCount.text = "" + achievement.progress + "/" + achievement.complete;
		}
	}
}
