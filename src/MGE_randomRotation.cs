/*
 * Once at start, rotates the object by a random angle on each axis within plus or minus that
 * axis's maximum; with the defaults only Y varies, by up to 360 degrees either way.
 */
using UnityEngine;

[System.Serializable]
public class MGE_randomRotation : MonoBehaviour
{
	public float rotationMaxX = 0;
	public float rotationMaxY = 360;
	public float rotationMaxZ = 0;

	void Start () 
	{
	var randomRotateX = Random.Range(-rotationMaxX, rotationMaxX);
	var randomRotateY = Random.Range(-rotationMaxY, rotationMaxY);
	var randomRotateZ = Random.Range(-rotationMaxZ, rotationMaxZ);

		transform.Rotate(randomRotateX, randomRotateY, randomRotateZ);
	}
}
