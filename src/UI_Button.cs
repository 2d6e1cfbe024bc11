using UnityEngine;

/// <summary>
/// Mission map button: a click sends its command with paramInt to the object named objectName.
/// </summary>
public class UI_Button : MonoBehaviour
{
	public string objectName = "name";
	public string command = "execute";
	public int paramInt;

	public void SetText(string text)
	{
		((TextMesh)GetComponentInChildren(typeof(TextMesh))).text = text;
	}

	public void SetColor(Color color)
	{
		renderer.material.color = color;
	}

	public void OnMouseDown()
	{
		GameObject go = GameObject.Find(objectName);
		if (!go) return;
		go.SendMessage(command, paramInt);
	}
}
