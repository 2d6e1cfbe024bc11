/*
 * Gives every listed mesh one randomly chosen material at start, then removes this component.
 */
using UnityEngine;

public class ChangeMaterial : MonoBehaviour
{
	public Material[] material;
	public MeshRenderer[] mesh;
	
	public void Start()
	{
		Material m = material[Random.Range(0, material.Length)];
		for(int i = 0; i < mesh.Length; i++) mesh[i].material = m;
		Destroy(this);
	}
}
