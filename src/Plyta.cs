/*
 * While play is on, spins the object about its local y axis at 150*(1.6 + forward·up) degrees per
 * second. That is 90 when forward points down and 390 when it points up. MusicOnOff toggles play.
 */
using UnityEngine;
[System.Serializable]
public class Plyta : MonoBehaviour
{

	public bool play = true;
	
	// Update is called once per frame
	public virtual void  Update()
	{
		if (play)
		{
			float mult = 150 * (1.6f + Vector3.Dot(transform.forward, Vector3.up));
			Vector3 angles = transform.localEulerAngles; angles.y = transform.localEulerAngles.y + mult * Time.deltaTime; transform.localEulerAngles = angles;
		}
	}
	
	public virtual void  MusicOnOff()
	{
		play = !play;
	}
	
	public virtual void  Main()
	{
	}
}
