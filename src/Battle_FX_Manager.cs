/*
 * Fills the scene with random battle effects around the world origin. Ground static prefabs are
 * placed once with a random tilt of up to about 20 degrees. Two endless coroutines then spawn
 * ground effects every 3 to 7 seconds and air effects every 0.2 to 0.9 seconds, each destroyed
 * after 4 seconds. GetPos picks x and z within ±radius, and its argument multiplies a height drawn
 * from hMin up to hMax, so 0 keeps an effect on the ground.
 */
using UnityEngine;
using System.Collections;

public class Battle_FX_Manager: MonoBehaviour
{
	public int ground = 20;
	public float radius = 1000;
	public int hMin = 100;
	public int hMax = 200;
	public GameObject[] prefabGroundStatic;
	public GameObject[] prefabGroundDynamic;
	public GameObject[] prefabAirDynamic;

	public void Start ()
	{

		for(int i = 0; i < ground; i++)
		{
			GameObject go = (GameObject)Instantiate(prefabGroundStatic[Random.Range(0, prefabGroundStatic.Length)], GetPos(0), Quaternion.identity);
			go.transform.Rotate(Random.Range(-20, 20), 0, Random.Range(-20, 20));
		}
		StartCoroutine(IdleGround());
		StartCoroutine(IdleAir());
	}

	public IEnumerator IdleGround(){
		yield return new WaitForSeconds(Random.Range(1f, 2f));
		while(true)
		{
			GameObject go = (GameObject)Instantiate(prefabGroundDynamic[Random.Range(0, prefabGroundDynamic.Length)], GetPos(0), Quaternion.identity);

			Destroy(go, 4);
			yield return new WaitForSeconds(Random.Range(3f, 7f));
		}
	}
	
	public IEnumerator IdleAir(){
		yield return new WaitForSeconds(Random.Range(1f, 1.3f));
		while(true)
		{ 
			float z = radius;
			// Halved only for this GetPos call, e.g. 1000 to 500, so air effects gather nearer the
			// centre; the saved value is put back right after.
			radius /= 2;
			GameObject go = (GameObject)Instantiate(prefabAirDynamic[Random.Range(0, prefabAirDynamic.Length)], GetPos(1), Quaternion.identity);
			radius = z;
			Destroy(go, 4);
			yield return new WaitForSeconds(Random.Range(0.2f, 0.9f));
		}
	}

	public  Vector3 GetPos ( float air  )
	{
		return new Vector3(Random.Range(-radius, radius), Random.Range(hMin, hMax) * air, Random.Range(-radius, radius));
	}
}
