/*
 * Destroys its own GameObject destroyTime seconds after Start, five by default.
 */
using System;
using UnityEngine;

[Serializable]
public class MGE_destroyThisTimed : MonoBehaviour
{
	public float destroyTime;

	public MGE_destroyThisTimed()
	{
		destroyTime = 5f;
	}

	public virtual void Start()
	{
		Destroy(this.gameObject, destroyTime);
	}

	public virtual void Main()
	{
	}
}
