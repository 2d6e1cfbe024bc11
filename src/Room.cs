/*
 * On Awake, instantiates one random addon prefab as a child of the room. It then walks the addon's
 * direct children tagged SpawnMonster and SpawnCollectable. Each spawn point independently gets a
 * random monster or collectable, with a chance of monsterChance or collectableChance percent.
 */
using UnityEngine;
[System.Serializable]
public class Room : MonoBehaviour
{

	public int monsterChance = 50;
	public int collectableChance = 50;
	public GameObject[] Addons;
	public GameObject[] Monsters;
	public GameObject[] Collectables;

	public Room()
	{
	}
	
	public virtual void  Awake()
	{
		// With no addons nothing spawns, even if the monster and collectable lists are filled.
		if (Addons.Length > 0)
		{
			int id = UnityEngine.Random.Range(0, Addons.Length);
			GameObject go = (GameObject) GameObject.Instantiate(Addons[id], transform.position, transform.rotation);
			if (go)
				go.transform.parent = transform;
			
			//Monsters
			if (Monsters.Length > 0)
			{
				GameObject[] tags = GetChildGameObjectsWithTag(go, "SpawnMonster");
				for (int ix = 0; ix < tags.Length; ix++)
				if (UnityEngine.Random.Range(0, 100) < monsterChance)
				{
					Debug.Log("monster added");
					// Monsters are placed 0.3 units above their spawn point.
					GameObject go2 = (GameObject) GameObject.Instantiate(Monsters[UnityEngine.Random.Range(0, Monsters.Length)], tags[ix].transform.position + new Vector3(0, 0.3f, 0), tags[ix].transform.rotation);
					go2.transform.parent = transform;
				}
			}
			
			//Collectables
			if (Collectables.Length > 0)
			{
				GameObject[] tags = GetChildGameObjectsWithTag(go, "SpawnCollectable");
				for (int ix = 0; ix < tags.Length; ix++)
				if (UnityEngine.Random.Range(0, 100) < collectableChance)
				{
					Debug.Log("collectable added");
					GameObject go2 = (GameObject) GameObject.Instantiate(Collectables[UnityEngine.Random.Range(0, Collectables.Length)], tags[ix].transform.position, tags[ix].transform.rotation);
					go2.transform.parent = transform;
				}
			}
		}
	}
	
	public virtual GameObject[] GetChildGameObjectsWithTag( GameObject theParent, string tagName )
	{
		// Sized for all direct children, then trimmed. For example, 5 children with 2 tagged fill
		// ret[0..1], and ret2 copies just those 2.
		GameObject[] ret = new GameObject[theParent.transform.childCount];
		int ix2 = 0;
		for (int ix = 0; ix < theParent.transform.childCount; ix++)
		{
			Transform t = theParent.transform.GetChild(ix);
			if (t.tag == tagName)
			{
				ret[ix2] = t.gameObject;
				ix2++;
			}
		}
		GameObject[] ret2 = new GameObject[ix2];
		for (int ix = 0; ix < ix2; ix++)
			ret2[ix] = ret[ix];
		return ret2;
	}
	
	public virtual void  Main()
	{
	}
}
