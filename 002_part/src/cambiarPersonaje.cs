/*
 * Runs a swipe-driven carousel of platforms. It collects the child platforms, lays out one slot
 * per platform along x, and eases this object toward the slot of the current selection each frame.
 * A swipe changes the selection, stored in areaPropiedades.posicionActual at index
 * areaPropiedades.selector. It then wakes the newly chosen platform, plays a sound and saves the
 * index. Input is read only while the static comenzar flag is set, and starting a level load stops
 * the easing.
 */
using UnityEngine;
[System.Serializable]
public class cambiarPersonaje : MonoBehaviour {
	public GameObject sonido;
	public GameObject sonidoStart;
	public float speed=6;
	public GameObject[] plataformas;
	public GameObject menu;
	
	string estadosMouse="Default";
	Vector3[] posiciones;
	int posicionSelector;
	bool empezar;
	Vector2 posicionini;
	public GameObject[] requerimientos;	
	[System.NonSerialized]
	public static bool comenzar;
	public virtual void  Start (){
		contarSubOjects();
		posiciones= new Vector3[plataformas.Length];
		int distancia=  0;
		// Slots keep this object's y and z and step x by -13: three platforms give x = 0, -13,
		// -26.
		for (var i = 0; i < posiciones.Length; i++) {
			posiciones[i]= transform.position;
			posiciones[i].x=  distancia;
			distancia-=  13;
		}
		// The stored index must be below the platform count, or this array lookup throws.
		transform.position= posiciones[areaPropiedades.posicionActual[areaPropiedades.selector]];
		if(comenzar) requeri();
	}
	/// <summary>
	/// Repeats Start's layout and then returns the swipe state to Default.
	/// </summary>
	public virtual void  iniciar (){
		contarSubOjects();
		posiciones= new Vector3[plataformas.Length];
		int distancia=  0;
		for (var i = 0; i < posiciones.Length; i++) {
			posiciones[i]= transform.position;
			posiciones[i].x=  distancia;
			distancia-=  13;
		}
		transform.position= posiciones[areaPropiedades.posicionActual[areaPropiedades.selector]];
		if(comenzar) requeri();
		reiniciar();
	}
	public virtual void  requeri (){
		for (var i = 0; i < requerimientos.Length; i++) requerimientos[i].SendMessage("colocarDatos",SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Keeps only direct children named plataforma, in the order GetComponentsInChildren returns
	/// them, and replaces whatever plataformas held before.
	/// </summary>
	public virtual void  contarSubOjects (){
		var transforms= this.GetComponentsInChildren(typeof(Transform));
		var transformCount= transforms.Length;
		Transform t= null;
		var myTransform=this.transform;
		GameObject[] tempArray= new GameObject[transformCount];
		int numHijosDelPadre= 0;
		for (var i=0; i<transformCount;i++){
			t=transforms[i] as Transform;
			if(t==myTransform){continue;}//salta
			if(t.name!="plataforma"){continue;}
			if(t.parent!=myTransform){continue;}
			
			tempArray[numHijosDelPadre]=t.gameObject;
			numHijosDelPadre++;
		}
		plataformas=new GameObject[numHijosDelPadre];
		System.Array.Copy(tempArray, plataformas, numHijosDelPadre);
	}
	public virtual void  cambiarPosicion ( bool positivo  ){
		GameObject soundTemp;
		if(positivo) {
			// The bounds keep the index within 0 to posiciones.Length-1; at either end a swipe
			// changes nothing and plays no sound.
			if(areaPropiedades.posicionActual[areaPropiedades.selector]<  posiciones.Length-1) {
				areaPropiedades.posicionActual[areaPropiedades.selector]++;
				plataformas[areaPropiedades.posicionActual[areaPropiedades.selector]].SendMessage("iniciar");
				soundTemp=  (GameObject) Instantiate(sonido, new Vector3(0,0,0), transform.rotation);
				Destroy(soundTemp, 3);
			}
		} else {
			if(areaPropiedades.posicionActual[areaPropiedades.selector]>  0) {
				areaPropiedades.posicionActual[areaPropiedades.selector]--;
				plataformas[areaPropiedades.posicionActual[areaPropiedades.selector]].SendMessage("iniciar");
				soundTemp=  (GameObject) Instantiate(sonido, new Vector3(0,0,0), transform.rotation);
				Destroy(soundTemp, 3);
			}
		}
		
		// Only selectors 0 and 1 are saved, under the keys p0 and p1.
		if (areaPropiedades.selector==0)
			areaPropiedades.guardarData("p0",areaPropiedades.posicionActual[0]+"");
		if (areaPropiedades.selector==1)
			areaPropiedades.guardarData("p1",areaPropiedades.posicionActual[1]+"");
	}
	
	public virtual void  reiniciar (){
		estadosMouse= "Default";
	}
	public virtual void  presionandoMouse (){
		int contTouch=  0;
		// More than one touch cancels any swipe in progress.
		foreach (Touch touch in Input.touches) contTouch++;
		if(contTouch >  1) estadosMouse= "Default";//Toque del trackpad
		switch (estadosMouse) {
		case "Default":
			if(Input.GetKeyDown(KeyCode.Mouse0)) {
				posicionini.x=  Input.mousePosition.x;
				estadosMouse=  "Seleccionar";
			}
			break;
		case "Seleccionar":
			if(Input.GetKeyUp(KeyCode.Mouse0)) {
				// Copying the end y into the start point makes the distance below purely
				// horizontal.
				posicionini.y=  Input.mousePosition.y;
				
				var posicionFin=  new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				var distancia=  Vector2.Distance(posicionFin, posicionini);
				// A swipe must cover more than 70 pixels. A rightward or zero-x swipe moves to the
				// previous slot, and a leftward one to the next.
				if(distancia >  70){
					if(posicionFin.x >=  posicionini.x)
						cambiarPosicion(false);
					else
						cambiarPosicion(true);
				}	
				estadosMouse= "Default";
				actualizar();
			}
			break;
		}
	}
	public virtual void  actualizar (){
		menu.SendMessage("actualizar",SendMessageOptions.DontRequireReceiver);
	}
	public virtual void  cargarNivel (){
		empezar= true;
		Instantiate(sonidoStart, Vector3.zero, Quaternion.identity);
		Application.LoadLevel("mapa1");
	}
	public virtual void  Update (){
		if(!empezar) {
			// Lerp with speed*deltaTime closes a fixed share of the gap each frame: at speed 6 and
			// 60 fps, about 10 percent.
			transform.position=  Vector3.Lerp(transform.position, posiciones[areaPropiedades.posicionActual[areaPropiedades.selector]], speed*Time.deltaTime);
			if(comenzar) presionandoMouse();
		}
		// Escape loads the menu scene even after a level load has started.
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("menu");
	}
}
