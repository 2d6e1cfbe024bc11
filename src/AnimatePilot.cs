/*
 * Poses the pilot by scrubbing a frozen animation with the stick value that Airplane broadcasts.
 */
using UnityEngine;

[System.Serializable]
public class AnimatePilot : MonoBehaviour
{
	public AnimatePilot() {}
	
	public virtual void Start() {
		animation["pilot"].enabled = true;
		animation.Play("pilot");
		animation["pilot"].time = 0.5f;
		animation["pilot"].speed = 0;
	}
	
	public virtual void SetStick(float a) {
		// Maps the stick around 0.5. For example, a = 0.2 gives 0.8, and values beyond ±1/3 clamp
		// to 0 or 1.
		var newStick = 0.5f + a * 1.5f;
		newStick = Mathf.Clamp(newStick, 0, 1f);
		animation["pilot"].time = newStick;
	}
}
