/*
 * Enables either the stereo camera pair or a single camera, depending on Settings.mode3D. With the
 * single camera, touch or mouse drags turn this object: horizontal drag sets yaw, and vertical
 * drag sets pitch, clamped to ±59 degrees.
 */
using UnityEngine;

public class Camera2D : MonoBehaviour 
{
	public GameObject pCamera;
	public GameObject pCameraR, pCameraL;

	public bool updateCamera = true;

	Vector2 lastPoint;
	float fRotateA, fRotateB, fScale;

	public void Start() 
	{
		if(Settings.mode3D)
		{
			pCamera.SetActive(false);
			pCameraR.SetActive(true);
			pCameraL.SetActive(true);
			pCamera.SetActive(false);
			Destroy(this);
		}
		else
		{
			gameObject.SendMessage ("OpenDiveSensorDestroy");	
			pCamera.SetActive(true);
			pCameraR.SetActive(false);
			pCameraL.SetActive(false);		
			// Destroy takes effect after this frame, so the rest of this setup, including adding
			// RadarArrows, still runs.
			if(!updateCamera) Destroy(this);
			// Degrees turned per pixel dragged: a 1000-pixel-high screen gives 0.05, so a drag of
			// the full height turns 50 degrees.
			fScale = 50f / Screen.height;
		
			fRotateA = transform.localEulerAngles.y;
			fRotateB = transform.localEulerAngles.x;
			// Brings the euler angle into -180..180 so the clamp in Update works, e.g. 350 becomes
			// -10.
			if(fRotateB > 180) fRotateB -= 360;
			pCamera.AddComponent(typeof(RadarArrows));
		}
	}	
	public void Update() 
	{	
		bool upd = false;
		Vector2 cur = new Vector2();
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(Input.GetTouch(i).phase ==TouchPhase.Began)
					lastPoint = Input.GetTouch(i).position;
				else if(Input.GetTouch(i).phase == TouchPhase.Moved)
				{
					cur = Input.GetTouch(i).position;
					upd = true;	
				}
			}
		else if(Input.GetMouseButtonDown(0))
			lastPoint = Input.mousePosition;
		else if(Input.GetMouseButton(0))
		{		
			cur = Input.mousePosition;
			upd = true;		
		}

		if(upd)
		{
			fRotateA += (cur.x - lastPoint.x) * fScale;
			fRotateB -= (cur.y - lastPoint.y) * fScale;
			lastPoint = cur;
			
			fRotateB = Mathf.Clamp(fRotateB, -59, 59);
			Vector3 angles = transform.localEulerAngles;
			angles.y = fRotateA;
			transform.localEulerAngles = angles;
			angles = transform.localEulerAngles;
			angles.x = fRotateB;
			transform.localEulerAngles = angles;
		}
	}
}
