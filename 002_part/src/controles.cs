/*
 * Turns touch input, or mouse and keyboard input, into the static direccionales and botones arrays
 * each frame, and swaps the two button textures whenever the area selection changes. Awake keeps
 * the object across scene loads, forces teclado off on Android and broadcasts setControl with that
 * value. In keyboard mode, a raycast under the mouse that hits an object tagged boton swaps the
 * cursor image and blanks both attack buttons for that frame.
 */
using UnityEngine;

//control de todos los botones x joytikces
[System.Serializable]
public class controles : MonoBehaviour
{
	
	//todos los botones que extisten
	public GUITexture boton1;
	public GUITexture boton2;
	public GUITexture boton3;
	
	public Texture2D[] imagenes1;
	public Texture2D[] imagenes2;
	
	[System.NonSerialized]
	public static  bool[] direccionales = new bool[4];
	[System.NonSerialized]
	public static bool[] botones = new bool[3];
	public bool teclado;
	public bool bloqueo;
	
	public Texture2D link;
	
	Texture2D normal=null; 
	bool bloqueo_;
	Texture2D cursor = null;
	Ray ray =new Ray();
	RaycastHit selected = new RaycastHit();
	/// <summary>
	/// Slots 0-3 are copied to direccionales and slots 4-6 to botones 0-2.
	/// </summary>
	bool[] botones_ = new bool[7];//valor interno para poder modificarlo a gusto
	bool presionandoDireccionales = false;
	bool[] desactivado = new bool[4];
	Texture2D nullTxture;
	public virtual void Awake ()
	{
		Object.DontDestroyOnLoad(this.gameObject);
		if(Application.platform == RuntimePlatform.Android)teclado =false;
		this.BroadcastMessage("setControl",teclado,SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnGUI ()
	{
		GUI.Label(new Rect(Input.mousePosition.x-12,Screen.height-(Input.mousePosition.y+10),100,100),cursor);
	}
	
	public virtual void show ()
	{
		
	}
	
	public virtual void hide ()
	{
		
	}
	
	public virtual void dasactivar (int id)
	{
		desactivado[id] = true;
		// The blank texture stays, because Update skips disabled buttons when it reassigns
		// textures.
		if(id == 0)boton1.texture = nullTxture;
		if(id ==1)boton2.texture = nullTxture;
	}
	int idImagenes = 1000;
	public virtual void activar (int id)
	{
		desactivado[id] = false;
		// Resetting idImagenes forces Update to reapply the button textures.
		idImagenes = 1000;
	}
	public virtual void presionandoPantalla(){
		presionandoDireccionales = false;
		botones_[0] =false;
		botones_[1]= false;
		botones_[2] = false;
		botones_[3] =false;
		botones_[4] =false;
		botones_[5] =false;
		botones_[6] =false;
		//presionando pantalla en los botones
		if(!teclado){
		// A touch on boton1 wins; boton2 counts only if no earlier touch hit boton1, and boton3
		// only if neither did.
		for(int i=0; i<Input.touchCount; i++){
			if(boton1.HitTest(Input.GetTouch(i).position)){
				botones_[4] = true;
			}else if(!botones_[4] && boton2.HitTest(Input.GetTouch(i).position)){
				botones_[5] = true;
			}else if(!botones_[4] && !botones_[5]){
				if(boton3.HitTest(Input.GetTouch(i).position) ){
					botones_[6] = true;
				}
			}
		}
		}else{
			bloqueo = false;
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast (ray, out selected, float.PositiveInfinity)){
						
						//le digo que esta sobre l aca,pues sera lo mejor nos ahorraremos la mitad del temario.
						if(selected.collider.tag == "boton"){
							bloqueo = true;
						}
				}
			// The cursor is swapped only when the hover state flips, not every frame.
			if(bloqueo_ != bloqueo){
				if(bloqueo){
						Screen.showCursor = false;
						cursor = link;
					}else{
						Screen.showCursor = true;
						cursor = normal;
					}
				bloqueo_ = bloqueo;
			}

			bool eje = false;
			Vector2 dir = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			if(dir == Vector2.zero) eje = false; else eje= true;

			//con el eje no aparece como presionando las teclas si no con axis simplemente
			if(Input.GetKey(KeyCode.Mouse0) && eje != false)armaSelect = 4;
			else armaSelect = 5;
			// Case 4, left click while an axis is held, sets button 0. Otherwise case 5: right
			// click sets button 1 and button 0 is cleared, so a left click with no axis input, or
			// both mouse buttons held, gives no button 0.
			if(Input.GetKey(KeyCode.Mouse0) && Input.GetKey(KeyCode.Mouse1))armaSelect = 5;
			if(armaSelect == 5){
				if(Input.GetKey(KeyCode.Mouse1))botones_[5] =true;
					// This clear sits outside the if, so it runs every time armaSelect is 5.
					botones_[4] =false;
			}else{
				if(Input.GetKey(KeyCode.Mouse0))botones_[4] =true;
				botones_[5]=false;
			}
			
			if(bloqueo){
				botones_[4] =false;
				botones_[5] =false;	
			}
		}
		
		direccionales[0] = botones_[0];
		direccionales[1] = botones_[1];
		direccionales[2] = botones_[2];
		direccionales[3] = botones_[3];
		// A disabled button leaves botones unchanged, so it keeps its last value.
		if(!desactivado[0])botones[0] = botones_[4];
		if(!desactivado[1])botones[1] = botones_[5];
		if(!desactivado[2])botones[2] = botones_[6];
	}
	
	int armaSelect =5;
	public virtual void Update ()
	{
		presionandoPantalla();
		// The selected entry of posicionActual indexes imagenes1 and imagenes2, and the textures
		// are reassigned only when that index changes.
		int id = areaPropiedades.posicionActual[areaPropiedades.selector];
		if(idImagenes !=id){
			if(!desactivado[0])boton1.texture = imagenes1[id];
			if(!desactivado[1])boton2.texture = imagenes2[id];
			idImagenes = id;
		}
	}
}
