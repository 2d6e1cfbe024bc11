/*
 * At start, puts mat on this renderer when DayOrNight reports night.
 */
using UnityEngine;

public class ChangeMaterialIfNight : MonoBehaviour {
	public Material mat;

	public void Start () 
	{
		if(DayOrNight.isNight) renderer.material = mat;
	}

}
