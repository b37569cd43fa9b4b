/*
 * Projectile that deals damage through HacerDamage on collision and spawns an explosion.
 * ponerDamage sets the damage and launches the body with fuerzas along its local axes. An instant
 * projectile is destroyed at once; otherwise it stops emitting particles, loses its physics
 * components, and is removed two seconds later.
 */
using UnityEngine;

public class poderes : MonoBehaviour {
public GameObject explosion;
public GameObject child;
public int damage;
public bool instantaneo = false;
public bool sangre;
private int sangreInt = 1;
public Vector3 fuerzas;
public GameObject sombra;
// Use this for initialization
void Start () {
// sangreInt is sent as the y of the damage vector: 0 when sangre is set, 1 otherwise.
if(sangre)
sangreInt = 0;
}
 public virtual void ponerDamage (int _damage) {
     damage = _damage;
    this.rigidbody.AddRelativeForce(fuerzas.x,fuerzas.y,fuerzas.z);
}


void OnCollisionEnter (Collision collision)
{
	GameObject newExplosion = null;
	if(child != null)
	Destroy(child.gameObject);
	if(sombra!=null)
	Destroy(sombra);
	if(instantaneo)
	{
	collision.gameObject.SendMessageUpwards("HacerDamage",new Vector2(damage,sangreInt),SendMessageOptions.DontRequireReceiver);
	if(explosion!=null)
	if(collision.collider.tag == "jugador" || collision.collider.tag == "enemigo")
	{
		// On a player or enemy, the explosion is placed at the hit object and parented to its
		// collider so it moves with that object.
		newExplosion = Instantiate(explosion,collision.transform.position,this.transform.rotation) as GameObject;
		newExplosion.transform.parent =  collision.collider.transform;
	}
	else
	newExplosion = Instantiate(explosion,this.transform.position,this.transform.rotation) as GameObject;
	Destroy(newExplosion,3);
	
	Destroy(this.gameObject);	
	}
	else
	{
	ParticleSystem particula = this.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	particula.enableEmission = false;
	// Removing the rigidbody and collider stops further hits while the particles fade before the
	// delayed destroy.
	Destroy(this.rigidbody);
	Destroy(this.collider);	
	collision.gameObject.SendMessageUpwards("HacerDamage",new Vector2(damage,sangreInt),SendMessageOptions.DontRequireReceiver);
	if(explosion!=null)
	if(collision.collider.tag == "jugador" || collision.collider.tag == "enemigo")
	{
		newExplosion = Instantiate(explosion,collision.transform.position,this.transform.rotation) as GameObject;
		newExplosion.transform.parent =  collision.collider.transform;
	}
	else
	newExplosion = Instantiate(explosion,this.transform.position,this.transform.rotation) as GameObject;
	Destroy(newExplosion,3);
	
	Destroy(this.gameObject,2);	
	}
}

// Update is called once per frame
void Update () {

}
}
