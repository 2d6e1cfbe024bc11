/*
 * Drives one piece of debris: SetSpeed stores a launch velocity and picks a random spin, SetMul
 * scales that spin and feeds part of it into the velocity, and Update moves, rotates and pulls the
 * piece down each frame. Once it drops below y = 0 it spawns the optional explosion, detaches
 * smoke so it lingers five seconds, and destroys itself. SetMul must follow SetSpeed, since it
 * reuses the spin SetSpeed leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class Part : MonoBehaviour
{
   public virtual void Main()
   {
   }
   
   public float drag = 1f;
   
   public GameObject expl;
   
   private Vector3 speed;
   
   private float a;
   
   private float b;
   
   private float c;
   
   private GameObject smoke;
   
   public virtual void SetSmoke(GameObject go)
   {
      smoke = go;
      go.transform.parent = transform;
   }
   
   public virtual void SetSpeed(Vector3 v)
   {
      // The integer Range gives a from 0 to 9, and b and c share what remains of 10, so the three
      // spin magnitudes sum to at most 10 before signs and scaling.
      a = UnityEngine.Random.Range(0,10);
      b = UnityEngine.Random.Range(0,10-a);
      c = UnityEngine.Random.Range(0,10-a-b);
      if (UnityEngine.Random.Range(0,2) > 0) 
         a *= -1;
      if (UnityEngine.Random.Range(0,2) > 0) 
         b *= -1;
      if (UnityEngine.Random.Range(0,2) > 0) 
         c *= -1;
      speed = v;
      // Scaled to degrees per second, so the total spin is at most 600.
      a *= 60;
      b *= 60;
      c *= 60;
   }
   
   public virtual void SetMul(float mul)
   {
      a *= mul;
      b *= mul;
      c *= mul;
      // For example, a = 300 with mul 1 adds 5 units per second along x.
      speed += new Vector3(a,b,c) / 60f;
   }
   
   public virtual void Update()
   {
      float f = Time.deltaTime;
      transform.position = transform.position + speed * f;
      transform.Rotate(a * f,b * f,c * f);
      // Gravity of 16 is divided by drag, so drag 2 halves the fall acceleration.
      speed += Vector3.up * -16f * f / drag;
      GameObject g;
      if (!(transform.position.y >= 0))
      {
         if (expl)
         {
            g = (GameObject)UnityEngine.Object.Instantiate(expl,transform.position,Quaternion.identity);
            UnityEngine.Object.Destroy(g,3f);
         }
         if (smoke)
         {
            smoke.transform.parent = null;
            UnityEngine.Object.Destroy(smoke,5f);
         }
         UnityEngine.Object.Destroy(gameObject);
      }
   }
   
}
