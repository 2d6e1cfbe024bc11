/*
 * Each frame, shows the cannon's ammo count as text on a TextMesh.
 */
using System;
using UnityEngine;

[Serializable]
public class AmmoLabel : MonoBehaviour
{
	public Cannon cannon;

	public TextMesh textMesh;

	public AmmoLabel()
	{
	}

	public virtual void Start()
	{
		// Uses the TextMesh on this object only when none was set in the inspector.
		if (textMesh == null)
		{
			textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		}
	}

	public virtual void Update()
	{
		textMesh.text = cannon.ammo.ToString();
	}

	public virtual void Main()
	{
	}
}
