/*
 * Each frame, blends color1 toward color2 by the cannon's ammo fraction and passes the result to
 * SetColor, which subclasses override to apply it somewhere other than the material.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorByAmmo : MonoBehaviour
{
	public Cannon plane;

	protected Color color;

	public Color color1;

	public Color color2;

	public ColorByAmmo()
	{
		color = Color.green;
	}

	public virtual void Update()
	{
		color = Color.Lerp(color1, color2, plane.GetAmmoPercent());
		SetColor();
	}

	public virtual void SetColor()
	{
		// The protected color field carries the blended value from Update to this method.
		this.renderer.material.color = color;
	}

	public virtual void Main()
	{
	}
}
