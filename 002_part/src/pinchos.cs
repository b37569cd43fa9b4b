/*
 * Passes this object's layer and a damage value to each direct child through the ponerLayer
 * message.
 */
using UnityEngine;
using System;

public  class pinchos : MonoBehaviour {

	// Use this for initialization
	public GameObject[] childs;	
	void Start () {
	
	}
	 public virtual void  obtenerChilds() {
         Transform t; 
         Component[] comps; 
         int count;
         // Returns this transform and all of its descendants. The loop keeps only those whose
         // parent is this transform, fills an oversized buffer, and copies the used part into
         // childs.
         comps = gameObject.GetComponentsInChildren(typeof(Transform)); 
 
         count = comps.Length; 
 
         int index = 0;
         Transform trans = transform;
         GameObject[] foundChildren = new GameObject[count];
         for (int i = 0; i < count; i++) { 
             t = comps[i] as Transform; 

			if (t == trans){continue;}
			if (t.parent != trans){continue;}
			foundChildren[index] = t.gameObject; 

			index++; 
         } 
        childs = new GameObject[index];
        Array.Copy(foundChildren, childs, index);
     } 
 
 	private int damage;
     public virtual void ponerDamage(int _damage)
     {
         damage = _damage;
  
         obtenerChilds();
         foreach(GameObject child in childs)
         {
             // Sent without options, so each child is expected to have a ponerLayer receiver; x
             // carries the layer and y the damage.
             child.SendMessage("ponerLayer",new Vector2(gameObject.layer,damage));             
         }
	 }

	// Update is called once per frame
	void  Update () {
	
	}
}
