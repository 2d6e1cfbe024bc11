/*
 * Turns clicks and drags on this object into a throttle: the pointer follows the input along its
 * local y axis, and its height sets the airplane's manualSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class Throttle : MonoBehaviour
{
	public Airplane airplane;

	public Camera guiCamera;

	public GameObject pointer;

	public Throttle()
	{
	}

	public virtual void OnMouseDown()
	{
		SetThrottle();
	}

	public virtual void OnMouseDrag()
	{
		SetThrottle();
	}

	public virtual void Start()
	{
		// The pointer starts at the top of its -0.5..0.5 range.
		pointer.transform.localPosition = new Vector3(0f, 0.5f, -0.1f);
	}

	public virtual void SetThrottle()
	{
		if (Settings.pause)
		{
			return;
		}
		Vector2 pos = Vector2.zero;
		// With no touches the mouse position is used, otherwise the first touch.
		if (Input.touchCount == 0)
		{
			pos = Input.mousePosition;
		}
		else
		{
			pos = Input.touches[0].position;
		}
		Vector3 target = guiCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0.9f));
		pointer.transform.position = target;
		Vector3 localPosition = pointer.transform.localPosition;
		// Zeroing local x keeps the pointer on the slider's vertical line.
		localPosition.x = 0f;
		pointer.transform.localPosition = localPosition;
		localPosition = pointer.transform.localPosition;
		localPosition.y = Mathf.Clamp(localPosition.y, -0.5f, 0.5f);
		pointer.transform.localPosition = localPosition;
		// Maps local y from -0.5..0.5 to 0..1 and lerps up from a minimum of 0 in Simulator mode
		// or 0.3 otherwise; example: y 0 gives 0.65 outside Simulator.
		airplane.manualSpeed = Mathf.Lerp((Settings.gameMode != GameMode.Simulator) ? 0.3f : 0f, 1f, pointer.transform.localPosition.y + 0.5f);
	}

	public virtual void Main()
	{
	}
}
