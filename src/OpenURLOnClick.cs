/*
 * Opens url through Application.OpenURL when the object is clicked.
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour {
	
	public string url;
	
	
	public void OnMouseDown()
	{	
		Application.OpenURL(url);
	}
}
