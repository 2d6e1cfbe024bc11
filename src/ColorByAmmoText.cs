/*
 * Applies the ammo-based color from ColorByAmmo to this object's TextMesh instead of its material.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorByAmmoText : ColorByAmmo
{
	private TextMesh txt;

	public ColorByAmmoText()
	{
	}

	public virtual void Awake()
	{
		txt = (TextMesh)GetComponent(typeof(TextMesh));
	}

	public override void SetColor()
	{
		txt.color = color;
	}
}
