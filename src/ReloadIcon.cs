/*
 * Shows this icon while a touch is on the left half of the screen outside the throttle strip, or
 * off mobile while the right mouse button is held outside it, and moves it under a touch when that
 * touch begins. Awake copies guiCamera into a static so the static ThrottleTouched can use it.
 */
using System;
using UnityEngine;

[Serializable]
public class ReloadIcon : MonoBehaviour
{
	public Cannon cannon;

	public Camera guiCamera;

	public float minPosition;

	[NonSerialized]
	public static Camera guiCameraStatic;

	public ReloadIcon()
	{
		minPosition = 0.1f;
	}

	public virtual void Awake()
	{
		guiCameraStatic = guiCamera;
	}

	public virtual void Update()
	{
		bool visible = false;
		if (!Settings.pause)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (!(touches[i].position.x >= Screen.width / 2) && !ThrottleTouched(touches[i].position))
				{
					visible = true;
					if (touches[i].phase == TouchPhase.Began)
					{
						this.transform.position = guiCamera.ScreenToWorldPoint(touches[i].position) + this.transform.forward;
					}
					// Only the first qualifying touch counts.
					break;
				}
			}
			// While paused, this line is skipped, so on mobile the renderer keeps its last state.
			this.renderer.enabled = visible;
		}
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (!visible)
			{
				visible = Input.GetMouseButton(1) && !ThrottleTouched(Input.mousePosition);
			}
			this.renderer.enabled = visible;
		}
	}

	public static bool ThrottleTouched(Vector2 pos)
	{
		// Scales viewport x (0..1) by orthographicSize times aspect, which gives the distance from
		// the left edge in world units; example: size 1, aspect 1.5 and viewport x 0.2 give 0.3,
		// below 0.5, so it counts as the throttle.
		return guiCameraStatic.ScreenToViewportPoint(pos).x * guiCameraStatic.orthographicSize * guiCameraStatic.aspect < 0.5f;
	}

	public virtual void Main()
	{
	}
}
