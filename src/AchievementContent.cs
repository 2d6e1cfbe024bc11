/*
 * Fills this object's TextMesh with the labels of the achievements from first through last, one
 * per line, wrapping completed ones in maroon rich-text tags.
 */
using UnityEngine;

[System.Serializable]
public class AchievementContent : MonoBehaviour
{
	public int first = 0;
	public int last = 5;

	void Start () {
		System.Collections.ArrayList list = AchievementManager.Instance().GetAchievements();
		string content = string.Empty;
		// Both bounds are inclusive, so the defaults show six entries; last must be below the
		// list's count.
		for (int i = first; i <= last; i++) {
			Achievement ach = list[i] as Achievement;
			if (ach.IsCompleted()) {
				content += "<color=maroon>"; // just change colour of completed achievements to Maroon
			}
			content += ach.label + "\n";
			if (ach.IsCompleted()) {
				content += "</color>";
			}
		}
		(this.GetComponent(typeof(TextMesh)) as TextMesh).text = content;
	}
}
