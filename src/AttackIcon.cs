/*
 * Shows this icon while a touch is on the right half of the screen, or off mobile while the left
 * mouse button is held, and moves it under a touch when that touch begins; while paused it stays
 * hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackIcon : MonoBehaviour
{
	public Cannon cannon;

	public Camera guiCamera;

	public AttackIcon()
	{
	}

	public virtual void Update()
	{
		bool visible = false;
		if (!Settings.pause)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				if (touches[i].position.x > Screen.width / 2)
				{
					visible = true;
					if (touches[i].phase == TouchPhase.Began)
					{
						// The touch point is offset by one unit along the icon's own forward axis.
						this.transform.position = guiCamera.ScreenToWorldPoint(touches[i].position) + this.transform.forward;
					}
					// Only the first right-half touch counts.
					break;
				}
			}
			if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
			{
				visible = visible || Input.GetMouseButton(0);
			}
		}
		this.renderer.enabled = visible;
	}

	public virtual void Main()
	{
	}
}
