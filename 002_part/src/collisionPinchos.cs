/*
 * Spike trap: each frame a small state machine moves it down to world y = 0, waits under a second,
 * then rises back to the height saved by ponerLayer. Anything entering or staying in its trigger
 * is sent HacerDamage.
 */
using UnityEngine;

[System.Serializable]
public class collisionPinchos : MonoBehaviour
{
	public int estados=0;
	int damage;
	float puntoOriginal;
	int timeCount =0;
	Vector3 posicionVista;
	
	public collisionPinchos()
	{
	}
	public virtual void Start ()
	{
		
	}
	
	/// <summary>
	/// Layer comes from x and damage from y; the current height becomes the return point, and the
	/// spike turns to face +z.
	/// </summary>
	public virtual void ponerLayer(Vector2 propiedades)
	{
		this.gameObject.layer = (int)propiedades.x;
		damage =(int)propiedades.y;
		posicionVista = this.transform.position;
		posicionVista.z +=100;
		puntoOriginal = this.transform.position.y;
		this.transform.LookAt(posicionVista);
	}
	
	public virtual void Update ()
	{
		Vector3 newPosition = this.transform.position;
		switch(estados){
			case 0:{
				newPosition.y = 0;
				this.transform.position = Vector3.MoveTowards(this.transform.position,newPosition,7* Time.deltaTime);
				if(this.transform.position == newPosition){
					// The int cast truncates, so the wait is under a second: at Time.time 3.7,
					// timeCount is 4 and the pause lasts 0.3 s.
					timeCount = (int)(Time.time+1);
					estados++;
				}
			break;
			}
			case 1:{
				if(Time.time > timeCount) estados++;
			break;
			}
			case 2:{
				newPosition.y = puntoOriginal;
				this.transform.position = Vector3.MoveTowards(this.transform.position,newPosition,7* Time.deltaTime);
				// Once estados reaches 3 no case matches, so the spike stays at its original
				// height.
				if(this.transform.position == newPosition) estados++;
			break;
			}
		
		}
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// Entering only sends a zero vector; the real damage, (damage, 1), is sent on every stay
		// step.
		other.SendMessageUpwards("HacerDamage",new Vector2(0,0),SendMessageOptions.DontRequireReceiver);
	}
	public virtual void OnTriggerStay(Collider other)
	{
		//ponerle daño y la animacion del medico si es a si mimso que no lo cura
		other.SendMessageUpwards("HacerDamage",new Vector2(damage,1),SendMessageOptions.DontRequireReceiver);
	}
}
