/*
 * Moves this object forward along its own axis at Speed units per second, 2 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFlyScript : MonoBehaviour
{
	public int Speed;

	public CameraFlyScript()
	{
		Speed = 2;
	}

	public virtual void Update()
	{
		this.transform.Translate(Vector3.forward * Time.deltaTime * Speed);
	}

	public virtual void Main()
	{
	}
}
