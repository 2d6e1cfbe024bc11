/*
 * Removes this component as soon as it starts, doing nothing else.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour {
	public GameObject cloud;
	Transform pPlane;
	float time = 5;

	public void Start () {
		Destroy (this);
	}
}
