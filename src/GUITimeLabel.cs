/*
 * Each frame, copies the PlanesManager time string into this object's TextMesh, which Awake caches
 * once.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITimeLabel : MonoBehaviour
{
	private TextMesh text;

	public GUITimeLabel()
	{
	}

	public virtual void Awake()
	{
		text = (TextMesh)GetComponent(typeof(TextMesh));
	}

	public virtual void Update()
	{
		text.text = PlanesManager.instance.GetTimeAsString();
	}

	public virtual void Main()
	{
	}
}
