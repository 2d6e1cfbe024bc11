/*
 * Every frame, recolors each particle of this object's emitter by its height, from CloudColor at
 * the bottom toward CloudHighlight higher up.
 */
using System;
using UnityEngine;

[Serializable]
public class VolumetriccloudScript : MonoBehaviour
{
	public Color CloudColor;

	public Color CloudHighlight;

	public float offset;

	public float particleHeight;

	public float CloudAlt;

	public int CloudHeight;

	public VolumetriccloudScript()
	{
		offset = 0.2f;
		CloudHeight = 60;
	}

	public virtual void LateUpdate()
	{
		CloudAlt = this.transform.position.y - 30f;
		Particle[] particles = this.particleEmitter.particles;
		for (int i = 0; i < particles.Length; i++)
		{
			// Height above a base 30 units below the object, divided by CloudHeight, minus offset;
			// example: 33 above the base, height 60, offset 0.2 gives 0.35.
			particleHeight = (particles[i].position.y - CloudAlt) / CloudHeight - offset;
			particles[i].color = Color.Lerp(CloudColor, CloudHighlight, particleHeight);
		}
		// The particles property returns a copy, so the edited array must be written back.
		this.particleEmitter.particles = particles;
	}

	public virtual void Main()
	{
	}
}
