using UnityEngine;

//aqui controlare todos los efectos en la aplicacion
[System.Serializable]
public class EfectosEspeciales : MonoBehaviour
{
	[System.NonSerialized]
	static public EfectosEspeciales efectosE;
	
	public GameObject[] efectos;
	public GameObject[] prefabs;
	public GameObject[] sonidos;
	public AudioClip[] sounds; 
	float timer=0;
	
	efectoSoud efect_ =efectoSoud.nulo;
	
	public virtual void Start ()
	{
		// Static instance so other scripts can reach it. It persists across scene loads.
		efectosE = (EfectosEspeciales)this.gameObject.GetComponent(typeof(EfectosEspeciales));
		DontDestroyOnLoad (this.gameObject);
	}

	
	public virtual void crearProyectil (GameObject misil, Quaternion rotat_, Vector3 posicion, Transform rotacion, int damage, float layerMaskPoder, efectoXF efectoDist)
	{
		GameObject misil_ = (GameObject)Instantiate(misil,posicion,rotat_);
		misil_.layer = (int) layerMaskPoder;
		misil_.SendMessage("ponerDamage",damage,SendMessageOptions.DontRequireReceiver);
		crearEfecto(posicion ,rotacion,0.5f,true,efectoDist);
		float time =1.5f;
		if(efectoDist == efectoXF.balaExplo)time = 0.5f;
		// Projectiles last 1.5 s, or 0.5 s for balaExplo.
		Destroy(misil_,time);
	}
	
	//cambio el switch porque es mas rapido que coger los indices con una busqueda binaria en el array
	//como no son mas que numeros no cuesta tiempo en el procesador
	public virtual int switchingIDs(efectoXF xf){
		// 100 means "no effect", and callers skip it. Ids 9 and the sound id 7 are not used, so
		// the arrays must keep those slots in place.
		int id = 100;
		switch(xf){
			case efectoXF.garra1:
				id = 0;
			break;
			case efectoXF.garra2:	
				id = 1;
			break;
			case efectoXF.corte:
				id = 2;
			break;
			case efectoXF.balaExplo:
				id = 3;
			break;
			case efectoXF.rastro:
				id = 4;
			break;
			case efectoXF.blood1:
				id = 5;
			break;
			case efectoXF.bloodGreen:
				id = 6;
			break;
			case efectoXF.hit:
				id = 7;
			break;
			case efectoXF.humo:
				id = 8;
			break;
			case efectoXF.teleport:
				id = 10;
			break;
			case efectoXF.cristales:
				id = 11;
			break;
			case efectoXF.escamas:
				id = 12;
			break;
			case efectoXF.marfil:
				id = 13;
			break;
			case efectoXF.curacion:
				id = 14;
			break;					
		}
		return id;
	}
	//acortado el switch para ahorrar procesador y tiempo.
	public virtual int switchingIDsSound(efectoSoud xf){
		int id = 100;
		switch(xf){
			case efectoSoud.corte:
				id = 0;
			break;
			case efectoSoud.bala:
				id = 1;
			break;
			case efectoSoud.lanzamiento:
			
			id = 2;
			break;
			case efectoSoud.salpicadura:
			
			id = 3;
			break;
			case efectoSoud.explosion:
			
			id = 4;
			break;
			
			case efectoSoud.fireball:
			
			id = 5;
			break;
			case efectoSoud.hit:
			
			id = 6;
			break;
			case efectoSoud.cristales:
			
			id = 8;
			break;
		}
		return id;
	}
	
	//con esto los sonidos seran mas dinamicos, lo que me facilita las cosas,ideal
	public virtual void crearSonido(efectoSoud xf, Vector3 posicion){
		int id = switchingIDsSound(xf);
		if(id !=100){
			//comprovando que no este en -
			if(efect_ != xf){
				AudioSource.PlayClipAtPoint(sounds[id],posicion);
				timer = Time.time+0.3f;
				efect_ = xf;
			}else{
				if(timer<Time.time){
					
					AudioSource.PlayClipAtPoint(sounds[id],posicion);
					timer = Time.time+0.3f;
					efect_ = xf;
				}
			}
			
		}
		
	}
	
	
	//ira con el switch ya que se le da bastante uso y es bastante mas rapido
	public virtual void crearEfecto(Vector3 posicion, Transform rotacion, float time, bool atach, efectoXF xf){
		//interpretando
		int id = switchingIDs(xf);
		if(id !=100){
			//creando la partcula
			GameObject efect= (GameObject)Instantiate(efectos[id],posicion,rotacion.rotation);
			// When attached, the effect follows the rotacion transform.
			if(atach)efect.transform.parent = rotacion;
			Destroy(efect,time);
		}
	}
	
	public virtual void Update ()
	{
		
	}
}
