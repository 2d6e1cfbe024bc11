/*
 * Copies night into the static isNight in Awake, ahead of other components' Start.
 */
using UnityEngine;

public class DayOrNight : MonoBehaviour {
	public bool night = false; public static bool isNight = false;

	public void Awake () {
		isNight = night;
	}
}
