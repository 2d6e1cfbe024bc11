/*
 * Plain holder of ally, disable and quest flags, with no logic of its own.
 */
using UnityEngine;
[System.Serializable]
public class RadarIndicator : MonoBehaviour
{

	public bool ally = true;
	public bool disable = false;
	public bool quest = false;
	
	public virtual void  Main()
	{
	}
}
