/*
 * Publishes the most recently awakened instance as a static and detaches it from any parent.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI2D : MonoBehaviour
{
	[NonSerialized]
	public static GUI2D instance;

	public GameObject hidable;

	public GUI2D()
	{
	}

	public virtual void Awake()
	{
		instance = this;
		this.transform.parent = null;
	}

	public virtual void Main()
	{
	}
}
