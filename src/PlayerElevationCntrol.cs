/*
 * One-shot setup: on Start it finds the object named Player, copies min and max into its
 * Airplane's minHeight and maxHeight, then removes this component.
 */
using UnityEngine;
[System.Serializable]
public class PlayerElevationCntrol : MonoBehaviour
{

	public int min = -100;
	public int max = 120;
	private GameObject pPlayer;
	private Airplane pAirplane;
	private bool goDown;

	// Use this for initialization
	public virtual void  Start()
	{
		pPlayer = GameObject.Find("Player");
		pAirplane = (Airplane) pPlayer.GetComponent(typeof(Airplane));
		pAirplane.minHeight = min;
		pAirplane.maxHeight = max;
		Destroy(this);
	}
	
	public virtual void  Main()
	{
	}
}
