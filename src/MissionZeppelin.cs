/*
 * Exposes this object's Zeppelin component through the static instance once Start runs.
 */
using UnityEngine;

public class MissionZeppelin : MonoBehaviour {

	[HideInInspector]
	public static Zeppelin instance;
	
	void Start () 
	{
		instance = (Zeppelin)GetComponent(typeof(Zeppelin));
	}
}
