// Stand-in for the viewer's head-tracking plugin component that sits on the player's head: it tracks
// nothing (the host sets the head's rotation) and removes itself when a 2D start tells it to.
// Written for this project from its one caller, Camera2D.
using UnityEngine;

public class OpenDiveSensor : MonoBehaviour
{
	public void OpenDiveSensorDestroy()
	{
		Destroy(this);
	}
}
