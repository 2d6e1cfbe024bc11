using UnityEngine;

public class TextMeshGroup : MonoBehaviour
{
	/// <summary>
	/// Colours every text mesh of this object and its children.
	/// </summary>
	public void SetColor(Color color)
	{
		foreach (Component c in GetComponentsInChildren(typeof(TextMesh)))
			((TextMesh)c).color = color;
	}
}
