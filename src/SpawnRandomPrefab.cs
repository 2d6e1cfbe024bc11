/*
 * On Awake, with a 50% chance, spawns one randomly chosen entry of prefabs at this object's
 * position and rotation as its child. An empty array or a null entry spawns nothing.
 */
using UnityEngine;

public class SpawnRandomPrefab:MonoBehaviour 
{
	public GameObject[] prefabs;

	public void Awake () 
	{
		if(prefabs.Length == 0)
			return;
		
		//50% chance to skip spawning
		if(Random.value < 0.5f)
			return;
		
		GameObject prefabToSpawn = prefabs[Random.Range(0, prefabs.Length)];
		if(prefabToSpawn != null )
		{
			GameObject go = (GameObject)Instantiate(prefabToSpawn, transform.position, transform.rotation);
			go.transform.parent = transform;
		}
	}
}
