using UnityEngine;

[System.Serializable]
public class cristalesGenerator : MonoBehaviour
{
	public GameObject Objeto;
	public int minimo=5;
	public int maximosGenerados =7;
	public int power=10,power2=10,radius=10;
			
			
	
	
	Transform [] posiciones;
	GameObject [] _Objetos;//para que no se repitan deben estar en un sitio distinto
	
	public virtual void Start ()
	{
		int random = UnityEngine.Random.Range(0,250);
		Vector3 rotationAngle =this.transform.localEulerAngles;
		// Random yaw from 0 to 249 degrees, so the debris scatter differs each time.
		rotationAngle.y = random;
		this.transform.localEulerAngles = rotationAngle;
		contarSubOjects(this.gameObject);
		// The int overload excludes the maximum: with 7, between 2 and 6 objects.
		int cantidad = UnityEngine.Random.Range(maximosGenerados/3,maximosGenerados);
		crearObjetos(cantidad);
	}
	
		
	
	
	//cuenta los hijos incluyendo hijos complejos, es decir que los hijos de los hijos tambien los guarda en su misma primera capa.
	public virtual void contarSubOjects(GameObject objeto){
		Component[] subObjects = objeto.GetComponentsInChildren(typeof(Transform));
		int subCount = subObjects.Length;
		Transform temp = null;
		Transform parent = objeto.transform;
		Transform[] tempObjects = new Transform[subCount];
		int numHijos = 0;
		for(int i = 0; i < subCount; i++) {
			temp = subObjects[i] as Transform;
			if(temp == parent) {
				continue;
			}
			if(temp.parent != parent) {
				continue;
			}
			tempObjects[numHijos] = temp;
			numHijos += 1;
		}
		// Needs at least one direct child, or crearObjetos indexes an empty array.
		posiciones = new Transform[numHijos];
		System.Array.Copy(tempObjects, posiciones, numHijos);
	}
	
	
	//objetos que aleatoriamente saldran , en este caso estatuas y asi que no haran nada solo incordiar.
	public virtual void crearObjetos (int random)
	{
		//cogemos aleatoriamente las posiciones donde apareceran los objetos y lo multiplicamos mientras
		GameObject[] ob = new GameObject[random];
		for(int i =0;i<random;i++){
			// Position and rotation come from independently picked children.
			ob[i] = (GameObject)Instantiate(Objeto,posiciones[UnityEngine.Random.Range(0,posiciones.Length)].position,posiciones[UnityEngine.Random.Range(0,posiciones.Length)].rotation);
			ob[i].rigidbody.AddExplosionForce(power,this.transform.position,radius,0.5f);
		}
	}
}
