using UnityEngine;
[System.Serializable]
public class RotateToCameraVerticalAxis : MonoBehaviour
{

	// Use this for initialization
	public virtual void  Start()
	{
	}
	
	// Update is called once per frame
	public virtual void  Update()
	{
		transform.LookAt(Camera.main.transform.position);
		// Zeroing the local pitch leaves only turning around the vertical axis toward the camera.
		Vector3 angles = transform.localEulerAngles; angles.x = 0; transform.localEulerAngles = angles;
	}
	
	public virtual void  Main()
	{
	}
}
