/*
 * Each frame, tints this object's material between color1 and color2 by the plane's HP fraction
 * from GetHPPercent.
 */
using System;
using UnityEngine;

[Serializable]
public class AirplaneHP : MonoBehaviour
{
	public Airplane plane;

	private Color color;

	public Color color1;

	public Color color2;

	public AirplaneHP()
	{
		color = Color.green;
	}

	public virtual void Update()
	{
		// Color.Lerp clamps its fraction to 0..1, so 0 gives color1 and 1 gives color2.
		color = Color.Lerp(color1, color2, plane.GetHPPercent());
		this.renderer.material.color = color;
	}

	public virtual void Main()
	{
	}
}
