using System;
using UnityEngine;

[Serializable]
public class PionekMoveToPos : MonoBehaviour
{
   public virtual void Main()
   {
   }
   
   private Vector3 pos;
   
   private bool move;
   
   public PionekMoveToPos()
   {
   }
   
   public virtual void Awake()
   {
      pos = transform.position;
   }
   
   public virtual void SetPos(Vector3 p)
   {
      pos = p;
      move = true;
   }
   
   public virtual void Update()
   {
      // Within 0.01 of the goal the marker snaps there and stops.
      float error = 0.01f;
      float slowRange = 0.5f;
      if (move)
      {
         Vector3 d = pos - transform.position;
         float m = d.magnitude;
         if (!(m >= error))
         {
            transform.position = pos;
            move = false;
            return;
         }
         d /= m;
         // Moves at a fixed 0.5 units per second toward the goal once d is made a unit vector, and
         // never past it.
         transform.position = transform.position + d * Mathf.Min(slowRange * Time.deltaTime, m);
      }
   }
   
}
