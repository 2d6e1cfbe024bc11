/*
 * Writes progress/target counts for the achievements from first through last into this object's
 * TextMesh, one per line, marking completed ones in maroon.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCountContent : MonoBehaviour
{
	public int first = 0;
	public int last = 5;

	void Start () {
		System.Collections.ArrayList list = AchievementManager.Instance().GetAchievements();
		string content = string.Empty;
		for (int i = first; i <= last; i++) {
			Achievement ach = list[i] as Achievement;
			if (ach.IsCompleted()) {
				content += "<color=maroon>"; // just change colour of completed achievements to Maroon
			}
			// Progress is capped at the target, so 7 of 5 shows as 5/5.
			content += Mathf.Min(ach.progress, ach.complete) + "/" + ach.complete + "\n";
			if (ach.IsCompleted()) {
				content += "</color>";
			}
		}
		(this.GetComponent(typeof(TextMesh)) as TextMesh).text = content;
	}
}
