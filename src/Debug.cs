using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class Debug : MonoBehaviour {
	
	public void Start () {
	}
	
	public void Update () {
	}
}
