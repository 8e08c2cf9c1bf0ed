/*
 * Destroys its GameObject once the attached ParticleSystem is no longer alive; without one,
 * nothing happens.
 */
using UnityEngine;


 public class ParticleSystemAutoDestroy : MonoBehaviour {

     ParticleSystem ps;
     
     public void Start() 
     {
         ps = GetComponent<ParticleSystem>();
     }
   
     public void Update() 
     {
     if(ps)
     {
         if(!ps.IsAlive())
         {
             Destroy(this.gameObject);
         }
     }
     }
 }
