/*
 * Each frame shows the cannon's remaining reload fraction on a circular bar.
 */
using UnityEngine;
[System.Serializable]
public class ReloadDisc : MonoBehaviour
{

	public Cannon cannon;
	public UI_CircularProgressJS progress;

	// Update is called once per frame
	public virtual void Update()
	{
		float fill = cannon.reloadTimeLeft / cannon.reloadTime;
		// A ratio of 1 or more, or NaN from zero over zero, shows as empty.
		if (!(fill < 1f))
			fill = 0;
		progress.SetBar(Mathf.Clamp(fill, 0, 1));
	}
	
	public virtual void  Main()
	{
	}
}
