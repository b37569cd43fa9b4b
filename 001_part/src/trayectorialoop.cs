/*
 * Moves the object around the rutas points in a loop, either at a fixed speed or by Slerp, and
 * turns it to face the current point when mirarRuta is set.
 */
using UnityEngine;

[System.Serializable]
public class trayectorialoop : MonoBehaviour
{
	public Transform[] rutas;
	private int actualRuta;
	public float velocidad=10f;
	public  bool mirarRuta=true;
	public  float times;
	public float velocidadRotacion=10f;
	private float timer_;
	public  bool lerp;

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		if(lerp){
			this.transform.position=Vector3.Slerp(this.transform.position,rutas[actualRuta].position,velocidad*Time.deltaTime);
		}else{
			this.transform.position=Vector3.MoveTowards(this.transform.position,rutas[actualRuta].position,velocidad*Time.deltaTime);
		}
		float distancia=Vector3.Distance(this.transform.position,rutas[actualRuta].position);
		if(mirarRuta){
		Vector3 neoRot=rutas[actualRuta].position-this.transform.position;
		if(neoRot!=Vector3.zero){
			Quaternion rot=Quaternion.LookRotation(neoRot);
			this.transform.rotation=Quaternion.Lerp(this.transform.rotation, rot,velocidadRotacion*Time.deltaTime);
		}
		}
		// Within 9.5 units a point counts as reached; the object lingers there for times seconds
		// before moving on, except at the first point, since timer_ starts at 0, and wraps to
		// index 0 after the last.
		if(distancia<9.5f){
		if(timer_<=0){
		   if(actualRuta<rutas.Length-1){
			actualRuta++;
				timer_=times;
			}else{
			actualRuta=0;
				timer_=times;
			}
		}else{
		timer_-=1*Time.deltaTime;	
		}
		}
	}

}
