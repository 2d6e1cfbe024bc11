/*
 * Once a particle prefab is set, spawns copies at this object's position and rotation forever,
 * waiting a random time between minTimeToSpawn and maxTimeToSpawn before each one and destroying
 * each copy after lifeTime seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ParticleController : MonoBehaviour
{
   public virtual void Main()
   {
   }
   
   public GameObject particle;
   
   public float minTimeToSpawn;
   
   public float maxTimeToSpawn;
   
   public float lifeTime;
   
   public ParticleController()
   {
      minTimeToSpawn = 5f;
      maxTimeToSpawn = 10f;
      lifeTime = 2f;
   }
   
   public virtual void Start()
   {
      if (particle)
         StartCoroutine_Auto(Spawn());
   }
   
   public virtual IEnumerator Spawn()
   {
      while (true)
      {
         yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeToSpawn,maxTimeToSpawn));
         UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(particle,transform.position,transform.rotation),lifeTime);
      }
   }
   
}
