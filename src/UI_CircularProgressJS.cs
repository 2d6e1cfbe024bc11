using UnityEngine;

public class UI_CircularProgressJS : MonoBehaviour
{
	/// <summary>
	/// Shows a 0..1 value: the material's cutoff hides the part of the disc not yet filled.
	/// </summary>
	public void SetBar(float value)
	{
		renderer.material.SetFloat("_Cutoff", 1 - value);
	}
}
