/*
 * On collision, spawns createThis unparented at the object's pose, removes the Rigidbody so
 * physics stops moving it, and destroys the object one second later.
 */
using UnityEngine;

[System.Serializable]
public class MGE_rocketExplosionOnContact : MonoBehaviour
{
	public GameObject createThis;

	void Start ()
	{

	}

	void Update () 
	{

	}
	void OnCollisionEnter (Collision collision) 
	{
		GameObject spawnEffect = (GameObject)Instantiate(createThis,transform.position,transform.rotation);
		spawnEffect.transform.parent = null;
		Destroy (gameObject.rigidbody);
		Destroy (gameObject, 1f); 
	}
}
