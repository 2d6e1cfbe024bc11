/*
 * Holds presets of fog colour, fog density, ambient light and an optional skybox prefab.
 * Set(chosen) copies one preset into the global RenderSettings and instantiates its skybox if
 * present.
 */
using UnityEngine;
using System;
[System.Serializable]
public class RenderSettingSet
{
	public Color fogColor;
	public float fogDensity;
	public Color ambientLight;
	public GameObject skybox;
}

[System.Serializable]
public class RenderSettingsChanger : MonoBehaviour
{

	public RenderSettingSet[] sets;

	public virtual void  Set( int chosen )
	{
		RenderSettings.fogColor = sets[chosen].fogColor;
		RenderSettings.fogDensity = sets[chosen].fogDensity;
		RenderSettings.ambientLight = sets[chosen].ambientLight;
		
		if (sets[chosen].skybox)
			UnityEngine.Object.Instantiate(sets[chosen].skybox);
	}
}
