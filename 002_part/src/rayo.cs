/*
 * Every frame, casts an 18-unit ray forward against a layer mask chosen by control and sends
 * HacerDamage to whatever it hits.
 */
using UnityEngine;

public class rayo : MonoBehaviour {
	
	public controlado control = controlado.player;
	private int layerMask =-19713;
	
	// Use this for initialization
	void Start () {
		if(this.control == controlado.NPCM)
			layerMask = -19969;
	}
	private int dmg = 1;
	public virtual  void  ponerDamg ( int damage){
	// Adds 3 to the given damage, so 5 becomes 8, applied on every frame the ray hits.
	dmg = damage + 3;
	}
	// Update is called once per frame
	void  Update (){
		RaycastHit hit;
		Vector3 vector = transform.TransformDirection (Vector3.forward);
		Debug.DrawRay (transform.position, vector * 18, Color.red);
		if (Physics.Raycast (transform.position, vector, out hit, 18, layerMask))
		{
    		hit.collider.SendMessage("HacerDamage",new Vector2(dmg,1),SendMessageOptions.DontRequireReceiver);
		}
		
	}
}
