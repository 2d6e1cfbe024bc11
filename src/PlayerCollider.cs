/*
 * Trigger hitbox that calls Hit(1000) on the linked Airplane when it touches a plane, the ground,
 * parts or another player.
 */
using UnityEngine;
[System.Serializable]
public class PlayerCollider : MonoBehaviour
{

	public Airplane airplane;

	// Use this for initialization
	public virtual void  Start()
	{
	}
	
	public virtual void  OnTriggerEnter( Collider other )
	{
		// A Player-tagged object only counts if it is not this airplane's own object.
		if (other.gameObject.tag == "Plane" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Parts" || (other.gameObject.tag == "Player" && other.gameObject != airplane.gameObject))
		{
			Debug.Log(("Plane collision at " + transform.position));
			airplane.Hit(1000);
		}
	}
	
	public virtual void  Main()
	{
	}
}
