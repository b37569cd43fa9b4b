/*
 * Spins the object about its y axis and switches the model's animation between standing and dying,
 * based on the life stored for id.
 */
using UnityEngine;

public class plataforma : MonoBehaviour {
	public float speed = 3;
	public int id;
	public GameObject modelo;
	private Ray ray;
	private RaycastHit selected;
	// Use this for initialization
	void  Start (){
	}
	
	public virtual  void  iniciar (){
		Vector3 vector3 = transform.eulerAngles;
		vector3.y = 0;
		transform.eulerAngles = vector3;
	}
	
	// Update is called once per frame
	void  Update (){
		Vector3 vector3 = transform.eulerAngles;
		// speed is in degrees per second; for example, 3 gives a full turn in 120 seconds.
		vector3.y = transform.eulerAngles.y + speed * Time.deltaTime;
		transform.eulerAngles = vector3;
		if(areaPropiedades.vidaPersonajes[id] > 0)
		{
			mensaje = "Standbye";
		}
		else
			mensaje = "muerte";
		// Sends cambiaranimacion only when the state changes; mensaje_ starts null, so the first
		// frame always sends.
		if(mensaje!= mensaje_)
		{
			modelo.SendMessage("cambiaranimacion",mensaje);
			mensaje_ = mensaje;
		}
	}
	
	private bool cargarNivel_;
	private string mensaje;
	private string mensaje_;
}
