using UnityEngine;

/// <summary>
/// Empty placeholder component.
/// </summary>
public class CanionSegment : MonoBehaviour
{
	
	// Use this for initialization
	public void Start ()
	{
		
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
	
	}
}
