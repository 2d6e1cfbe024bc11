/*
 * Acts as a gaze button: while the view ray stays on this collider, a fill value rises at
 * fillSpeed per second and the button grows toward scaleFactor times its start size. With
 * fillSpeed 1, one second of gaze fills it, and reaching 1 sends the command message to the object
 * named objectName and resets the fill. Looking away shrinks the button back and clears the fill.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public string objectName = "name";
	public string command = "execute";
	public bool closeInterface = false;
	public Transform pCursor;
	public float fButtonFill = 0;
	public bool isHit;
	private Vector3 normalScale;
	public float scaleFactor = 1.5f, scaleSpeed = 2;
	[HideInInspector]
	public float fillSpeed = 1;
	public UI_CircularProgressJS circularProgress;

	public void Start() 
	{
		normalScale = transform.localScale;
	}
	public void Update()
	{
		// Hit while the centre ray of the player's view (the stereo rig in 3D, the main camera in 2D)
		// meets this button's collider.
		Transform view = Settings.mode3D ? Camera.main.transform.parent : Camera.main.transform;
		RaycastHit hit;
		isHit = Physics.Raycast(new Ray(view.position, view.forward), out hit) && hit.collider.gameObject == gameObject;
		if(isHit)
		{
			fButtonFill += Time.deltaTime * fillSpeed;
			transform.localScale = Vector3.Lerp(transform.localScale, normalScale * scaleFactor, Time.deltaTime * scaleSpeed);
			if(fButtonFill >= 1f)
			{
				fButtonFill = 0;
				ExecuteCommand();
			}
		}
		else
		{
			transform.localScale = Vector3.Lerp(transform.localScale, normalScale, Time.deltaTime * scaleSpeed);
			fButtonFill = 0;
		}
		if(circularProgress) circularProgress.SetBar(fButtonFill);

	}

	public void ExecuteCommand()
	{
		GameObject go = GameObject.Find(objectName);
		// If no object has that name, the command is dropped and the interface stays open.
		if(!go) return;
		go.SendMessage(command);
		if(closeInterface) MissionInterface.Close();
	}
}
