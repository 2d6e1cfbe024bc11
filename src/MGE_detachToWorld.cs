/*
 * On Start, unparents this object so it moves on its own in world space.
 */
using System;
using UnityEngine;

[Serializable]
public class MGE_detachToWorld : MonoBehaviour
{
	public MGE_detachToWorld()
	{
	}

	public virtual void Start()
	{
		this.transform.parent = null;
	}

	public virtual void Main()
	{
	}
}
