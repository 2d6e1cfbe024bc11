/*
 * Holds prosto and zakret segment prefabs; Prosto and Zakret each return the first element, so
 * their arrays must not be empty.
 */
using UnityEngine;

public class CanionManager : MonoBehaviour
{
	public GameObject[] prosto;
	public GameObject[] zakret;
	public float scale = 300;
	int dx = 1;
	int dy;
	float x, y;

	public void Start ()
	{

	}

	public GameObject Prosto() {
		return prosto[0];
	}

	public GameObject Zakret() {
		return zakret[0];
	}
	// Update is called once per frame
	public void Update ()
	{
		
	}
}
