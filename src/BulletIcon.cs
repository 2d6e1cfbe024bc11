/*
 * Each frame, tints this object's material between color1 and color2 by the cannon's ammo
 * fraction; the field named plane holds a Cannon.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletIcon : MonoBehaviour
{
	public Cannon plane;

	private Color color;

	public Color color1;

	public Color color2;

	public BulletIcon()
	{
		color = Color.green;
	}

	public virtual void Update()
	{
		color = Color.Lerp(color1, color2, plane.GetAmmoPercent());
		this.renderer.material.color = color;
	}

	public virtual void Main()
	{
	}
}
