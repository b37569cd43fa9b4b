/*
 * Drives a missile that first climbs to pos1's position and then homes on the nearest collider
 * tagged "enemigo" found within radius when it starts. It explodes on contact, when it has no
 * target, or two seconds after starting. Start picks the target and runs the timer, Update flies
 * the climb and homing phases switched by subiendo, and terminar sends the damage and spawns the
 * explosion.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class missilScript : MonoBehaviour
{
	
	 
	public float radius = 5.0f;
	public Transform objetivo;
	public Transform pos1;
	public  float damage;
	public  GameObject explosion;
	private  bool subiendo=true;
	/// <summary>
	/// Starts at 100 so the first enemy nearer than that wins; Start then keeps the closest
	/// distance so far, and Update reuses it for the distance to the current goal.
	/// </summary>
	private float distanciaMinima=100;
	private float posicionY;
	
	
	private  Vector3 posicionUp;	
	
	public virtual IEnumerator Start()
	{
		posicionY=this.transform.position.y;
		posicionUp=pos1.transform.position;
		
        Vector3 explosionPos = this.transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        float distancia=0f;
		foreach (Collider col in colliders){
			if(col){
			if(col.tag=="enemigo"){
				distancia=Vector3.Distance(col.gameObject.transform.position,this.transform.position);
				if(distancia>=distanciaMinima){
				}else{
					this.transform.LookAt(objetivo);
					objetivo=col.gameObject.transform;
					distanciaMinima=distancia;
				}
			}
			}
		}
		this.transform.LookAt(posicionUp);
		yield return new WaitForSeconds(2);
		terminar();
	}
	
	public virtual void ponerDamage(int _damage){
		damage=_damage;
	}


	public virtual void Update()
	{
		if(subiendo){
			this.transform.position=Vector3.MoveTowards(this.transform.position,this.posicionUp,15* Time.deltaTime);
			this.distanciaMinima=Vector3.Distance(this.posicionUp, this.transform.position);
			// Once within 0.1 units of pos1 the climb ends and homing begins.
			if(distanciaMinima<0.1f){
				subiendo=false;
			}
		}else{
			if(objetivo != null){
				Vector3 apuntar=objetivo.position;
				apuntar.y=posicionY;
				this.transform.Translate(0, 0, 20 * Time.deltaTime);
				Vector3 neoRot=objetivo.position-this.transform.position;
				Quaternion rot=Quaternion.LookRotation(neoRot);
				this.transform.rotation=Quaternion.Slerp(this.transform.rotation, rot,Time.deltaTime * 10);
		
				this.distanciaMinima=Vector3.Distance(objetivo.transform.position, this.transform.position);
				if(distanciaMinima<.3f){		
					terminar();
				}
			}else{
				terminar();			
			}
			}
			
	}

	public virtual void terminar()
	{
		if(objetivo != null){
		// Damage goes as a Vector2 with damage in x and 1 in y to any HacerDamage receiver on the
		// target or its parents.
		objetivo.SendMessageUpwards("HacerDamage", new Vector2(damage,1f), SendMessageOptions.DontRequireReceiver);
		}
		GameObject explosionR=(GameObject)Instantiate(explosion, this.transform.position,this.transform.rotation);
		Destroy(explosionR,3f);
		Destroy(this.gameObject);
	}

}
