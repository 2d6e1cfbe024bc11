/*
 * Holds the pieces of a broken object. Start unparents them so each moves on its own, and
 * SetSpeed, run as a coroutine, launches every piece with the same velocity and a spin scaled by
 * mul, then removes this holder after five seconds. SetSmoke attaches smoke to the first piece
 * only.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PartsManager : MonoBehaviour
{
   public virtual void Main()
   {
   }
   
   public GameObject[] part;
   
   public float mul;
   
   public PartsManager()
   {
      mul = 1f;
   }
   
   public virtual void Start()
   {
      for (int i = 0; i < part.Length; i++)
      {
         part[i].transform.parent = null;
      }
   }
   
   public virtual void SetSmoke(GameObject go)
   {
      ((Part)part[0].GetComponent(typeof(Part))).SetSmoke(go);
   }
   
   public virtual IEnumerator SetSpeed(Vector3 v)
   {
      for (int i = 0; i < part.Length; i++)
      {
         Part sc = (Part)part[i].GetComponent(typeof(Part));
         sc.SetSpeed(v);
         sc.SetMul(mul);
      }
      yield return new WaitForSeconds(5f);
      UnityEngine.Object.Destroy(gameObject);
   }
   
}
