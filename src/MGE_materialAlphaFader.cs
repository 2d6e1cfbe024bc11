/*
 * Each frame lowers beginTintAlpha by fadeSpeed per second and writes it, with myColor's RGB, to
 * the material's _TintColor; at the defaults, 0.5 reaches 0 after half a second.
 */
using UnityEngine;

[System.Serializable]
public class MGE_materialAlphaFader : MonoBehaviour
{
	public float fadeSpeed = 1;
	public float beginTintAlpha = 0.5f;
	public Color myColor;


	void Start () 
	{
	}
	void Update () 
	{
	beginTintAlpha = beginTintAlpha - Time.deltaTime * fadeSpeed;
	renderer.material.SetColor("_TintColor", new Color(myColor.r, myColor.g,myColor.b, beginTintAlpha));
	}
}
