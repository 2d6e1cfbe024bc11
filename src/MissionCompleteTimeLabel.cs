/*
 * Once, at Start, writes the PlanesManager time string into this object's TextMesh; it is not
 * refreshed afterwards.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionCompleteTimeLabel : MonoBehaviour
{
	public MissionCompleteTimeLabel()
	{
	}

	public virtual void Start()
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = PlanesManager.instance.GetTimeAsString();
	}

	public virtual void Main()
	{
	}
}
