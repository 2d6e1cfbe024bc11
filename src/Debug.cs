/*
 * Shadows UnityEngine.Debug; its static Log forwards to Unity's logger.
 */
using UnityEngine;

public class Debug : MonoBehaviour {
	
	public void Start () {
	}
	
	public void Update () {
	}

	public static void Log (object message) {
		UnityEngine.Debug.Log(message);
	}
}
