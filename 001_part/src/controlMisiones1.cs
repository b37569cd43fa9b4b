/*
 * Runs the story dialogue for a mission scene. On wake it loads the current mission and player
 * data, then verdialogos maps the mission number to a range of lines in a dialogue file. Along the
 * way it may advance and save the mission or load a cutscene scene. Each pedirDialogos call shows
 * one line while the menus and the elements object are hidden; when the range ends, iniciarNormal
 * brings the menus back and the static inicio flag is cleared. A clicked character id goes through
 * personajeTexto, which picks that character's range from per-slot PlayerPrefs progress before its
 * dialogue plays. The statics inicio and count are shared by all instances and outlive scene
 * loads.
 */
using UnityEngine;

[System.Serializable]
public class controlMisiones1 : MonoBehaviour
{
	
	public bool selectorBoolean=false;
	/// <summary>
	/// Hidden while a line shows and re-enabled in iniciarNormal; menus[1] is indexed directly and
	/// the loops call SetActive on each entry, so at least two entries must be assigned and none
	/// may be null.
	/// </summary>
	public GameObject[] menus= new GameObject[4];


	public GameObject dialogos;
	public GameObject selector;
	int actual=1;
	int maximo=4;
	/// <summary>
	/// Found by tag "elements" in Awake, then hidden during dialogue and shown again in
	/// iniciarNormal.
	/// </summary>
	GameObject element;
	
	
	/// <summary>
	/// File name passed to DialogControl.GetDialog: "Chapter2" for mission dialogue, or the clicked
	/// id in OnButton.
	/// </summary>
	string dialogoFile;
	
	[System.NonSerialized]
	public static int count= 0;
	[System.NonSerialized]
	public static bool inicio= true;
	
	
	public  virtual void Awake ()
	{
		element= GameObject.FindWithTag("elements");
		// The mission must be loaded before verdialogos(true) switches on it.
		areaPropiedades.mision=areaPropiedades.pedirMisionActual();
		areaPropiedades.cargarDatosPlayer();
		// ini=true marks the scene-start call. With false, verdialogos also sends iniciar(false)
		// to selector and always plays the range.
		verdialogos(true);
		
		if(inicio){
			if (Publisher.disabled) return;
			if (Application.platform==RuntimePlatform.Android){}
		}
		

		
	}
	
	
	public  virtual void Start ()
	{
		
		if(selectorBoolean ){
			if(count==0){
			}
			// Starting from 0, count becomes 1, then 2, then 3, which wraps to 0, so it cycles
			// through 0..2.
			count++;
			if(count>2) count=0;
		}
		
	}
	
	
	public  virtual  void verdialogos (bool ini)
	{
		dialogoFile="Chapter2";
		// selector must be assigned for a non-start call, because this send has no null check.
		if(!ini)
			selector.SendMessage("iniciar",false,SendMessageOptions.DontRequireReceiver);
		
		
		// A mission number with no case changes nothing here, so neither dialogue nor
		// iniciarNormal runs.
		switch(areaPropiedades.mision){
			
			case 0:
			actual=1; maximo=23;   menus[1].GetComponent<MenuControl>();
			if(!ini)pedirDialogos();else { 
				int cristalesArea= PlayerPrefs.GetInt(areaPropiedades.slot + "" + 1 + "minT",0);
				if(cristalesArea>=3){actual=7; maximo=10;
					areaPropiedades.mision++;
					areaPropiedades.cristales+=100;
					areaPropiedades.grabarMision(areaPropiedades.mision);
					areaPropiedades.grabarminerales(false);
					areaPropiedades.posicionActual[areaPropiedades.selector]=1;
					
					pedirDialogos();
				}
				else{
					if(inicio) pedirDialogos();
					else iniciarNormal();
				}
			}
			break;
			
			case 1:
			actual=7; maximo=10;
			// Mission 1 sets the second character's life to 0 and saves that death and all lives.
			// It also sends activar(false) through menus[1] and clears
			// MenuControl.cambiarPersonajesActivo.
			areaPropiedades.vidaPersonajes[1]=0;
			areaPropiedades.grabarMuertePlayer(1);
			
			areaPropiedades.grabarVidaPlayer();
			menus[1].BroadcastMessage("activar",false);
			areaPropiedades.posicionActual[areaPropiedades.selector]=1;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			MenuControl menuControl = menus[1].GetComponent<MenuControl>();
			menuControl.cambiarPersonajesActivo=false;
			
			// Shared pattern: a non-start call or a first entry (inicio true) plays the range;
			// otherwise the menus come back at once.
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 2:
			// Finishing mission 2's range is handled in iniciarNormal, which advances to mission 3
			// and loads animacion1.
			actual=10; maximo=13;
			
			areaPropiedades.grabarMision(areaPropiedades.mision);
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 3:
			// No dialogue plays here. Positions are reset and inicio is set so the next scene
			// entry plays dialogue, then animacion1 loads.
			inicio=true;
			areaPropiedades.posicionActual[areaPropiedades.selector]=1;
			areaPropiedades.posicionActual[0]=0;
			areaPropiedades.posicionActual[1]=1;
			Application.LoadLevel("animacion1");
			break;
			
			case 4:
			actual=13; maximo=19;
            areaPropiedades.posicionActual[areaPropiedades.selector]=1;
			areaPropiedades.posicionActual[0]=0;
			areaPropiedades.posicionActual[1]=1;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 5:
			actual=21; maximo=24;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 6:
			actual=21; maximo=24;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			
			case 7:
			areaPropiedades.mision++;
			actual=24; maximo=31;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			
			pedirDialogos();
			break;
			
			case 8:
			if(areaPropiedades.muertesTotal>=100 && areaPropiedades.cristales>=3000){
				areaPropiedades.mision++;
				areaPropiedades.grabarMision(areaPropiedades.mision);
				actual=31; maximo=34;
				pedirDialogos();
			}
			else{actual=25; maximo=31;
				if(!ini)pedirDialogos();
				else if(inicio) pedirDialogos();
				else
				iniciarNormal();
			}
			break;
			
			case 9:
			actual=31; maximo=34;
			
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;	
			
			case 10:
			actual=31; maximo=34;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 11:
			actual=39; maximo=41;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			case 12:
			// Same as mission 3, but loads animacion4 without touching positions.
			inicio=true;
			Application.LoadLevel("animacion4");
			break;
			
			case 13:
			actual=41; maximo=45;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 14:
			actual=45; maximo=47;
			
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			break;
			
			case 15:
			actual=47; maximo=49;
			if(!ini)pedirDialogos();else if(inicio) pedirDialogos();else
			iniciarNormal();
			
			break;
			
			
		}
		
	}
	
	
	
	
	public  virtual  void verdialogo(Vector2 propi)
	{
		actual= (int) propi.x;
		maximo= (int) propi.y;
		dialogoFile="Chapter2";
		pedirDialogos();
		
	}
	
	
	
	public  virtual  void iniciarNormal()
	{
		
		
		foreach(GameObject obj in menus){
			obj.SetActive(true);
		}
		
		dialogos.SetActive(false);
		// Above mission 3 this sets cambiarPersonaje.comenzar; at 3 or below it sends
		// activarTienda(false) through menus[1] instead.
		if(areaPropiedades.mision>3)cambiarPersonaje.comenzar=true;
		else menus[1].BroadcastMessage("activarTienda",false);
		
		element.SetActive(true);
		// Reaches every component on this object, with no argument.
		gameObject.SendMessage("iniciar",SendMessageOptions.DontRequireReceiver);
		
		if(selector!=null) selector.SendMessage("iniciar",true,SendMessageOptions.DontRequireReceiver);
		
		// After mission 2's or 11's range ends, the next mission is saved and a cutscene scene
		// loads; pedirDialogos clears inicio after this returns.
		if(areaPropiedades.mision==2){
			areaPropiedades.mision++;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			Application.LoadLevel("animacion1");
		}
		
		if(areaPropiedades.mision==11){
			areaPropiedades.mision++;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			Application.LoadLevel("animacion4");
		}
		
	}
	
	/// <summary>
	/// Picks a character's dialogue range from their saved progress. The stored "Nextdialogo" value
	/// replaces the passed step once the mission reaches it; each case then sets the range and the
	/// next step, siguienteDialogo.
	/// </summary>
	public  virtual  void dialogosDesgal(int actualDialogo, string personaje)
	{
		// Defaults to 1 when nothing has been saved for this slot and character.
		int siguienteDialogo= PlayerPrefs.GetInt(areaPropiedades.slot + "Nextdialogo" + personaje,1);
		
		if(siguienteDialogo<=areaPropiedades.mision){
			actualDialogo=siguienteDialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo"+personaje,siguienteDialogo);
		}
		
		// A step without a case leaves actual and maximo from the last dialogue, and the stored
		// next step is written back unchanged.
		switch(actualDialogo){
			
			case 0:
			actual=1; maximo=10; siguienteDialogo=4;
			break;
			
			case 1:
			actual=1; maximo=10; siguienteDialogo=4; 
			break;
			
			case 2:
			actual=5; maximo=10; siguienteDialogo=4;
			
			break;
			
			case 3:
			actual=1; maximo=10; siguienteDialogo=4;
			
			break;
			
			case 4:
			actual=10; maximo=12; siguienteDialogo=8;
			break;
			
			case 5:
			actual=10; maximo=12; siguienteDialogo=8;
			break;
			
			case 6:
			actual=10; maximo=12; siguienteDialogo=8;
			break;
			
			case 7:
			actual=10; maximo=12; siguienteDialogo=8;
			break;
			
			case 8:
			actual=10; maximo=12; siguienteDialogo=9;
			break;
			
			case 9:
			actual=12; maximo=13; siguienteDialogo=12;
			break;
			
			case 10:
			actual=12; maximo=13; siguienteDialogo=12;
			break;
			
			case 11:
			actual=14; maximo=17; siguienteDialogo=13;
			break;
			
			case 12:
			actual=14; maximo=17; siguienteDialogo=13;
			break;
			
			case 13:
			actual=17; maximo=21; siguienteDialogo=14;
			break;
			
			case 14:
			actual=17; maximo=21; siguienteDialogo=15;
			break;
			
			case 15:
			actual=21; maximo=24; siguienteDialogo=16;
			break;
			
		}
		
		// With next step 8 at mission 9 the current step also becomes 8; at mission 5 only
		// Nextdialogo changes.
		PlayerPrefs.SetInt(areaPropiedades.slot + "Nextdialogo"+personaje,siguienteDialogo);
		if(siguienteDialogo<areaPropiedades.mision)PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo" + personaje, siguienteDialogo);
	}
	
	
	/// <summary>
	/// Same scheme as dialogosDesgal with different ranges for this character.
	/// </summary>
	public  virtual  void dialogosIRK(int actualDialogo, string personaje)
	{
		int siguienteDialogo= PlayerPrefs.GetInt(areaPropiedades.slot + "Nextdialogo"+personaje,1);
		
		if(siguienteDialogo<=areaPropiedades.mision){
			actualDialogo=siguienteDialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo"+personaje,siguienteDialogo);
		}
		
		switch(actualDialogo){
			
			case 0:
			actual=1; maximo=5; siguienteDialogo=1;
			
			break;
			
			case 1:
			actual=5; maximo=7; siguienteDialogo=4;
			break;
			
			case 2:
			actual=5; maximo=7; siguienteDialogo=4;
			break;
			
			case 3:
			actual=5; maximo=7; siguienteDialogo=4;
			break;
			
			
			case 4:
			actual=5; maximo=7; siguienteDialogo=5;
			
			break;
			
			
			case 5:
			actual=7; maximo=9; siguienteDialogo=6;
			break;
			
			
			case 6:
			actual=9; maximo=11; siguienteDialogo=9;
			break;
			
			case 7:
			actual=9; maximo=11; siguienteDialogo=9;
			break;
			
			case 8:
			actual=9; maximo=11; siguienteDialogo=9;
			break;
			
			case 9:
			actual=9; maximo=11; siguienteDialogo=10;
			break;
			
			
			case 10:
			actual=11; maximo=14; siguienteDialogo=12;
			break;
			
			case 11:
			actual=11; maximo=14; siguienteDialogo=13;
			break;
			
			case 12:
			actual=11; maximo=14; siguienteDialogo=13;
			break;
			
			case 13:
			actual=14; maximo=16; siguienteDialogo=14;
			break;
			
			case 14:
			actual=14; maximo=16; siguienteDialogo=15;
			break;
			
			case 15:
			actual=16; maximo=22; siguienteDialogo=16;
			break;
			
			
		}
		
		PlayerPrefs.SetInt(areaPropiedades.slot + "Nextdialogo"+personaje,siguienteDialogo);
		if(siguienteDialogo<areaPropiedades.mision)PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo" + personaje, siguienteDialogo);
	}
	
	
	/// <summary>
	/// Same scheme as dialogosDesgal with different ranges for this character.
	/// </summary>
	public  virtual  void dialogosCendala(int actualDialogo, string personaje)
	{
		int siguienteDialogo= PlayerPrefs.GetInt(areaPropiedades.slot + "Nextdialogo"+personaje,1);
		
		if(siguienteDialogo<=areaPropiedades.mision){
			actualDialogo=siguienteDialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo"+personaje,siguienteDialogo);
		}
		
		Debug.Log(areaPropiedades.mision+" , "+actualDialogo);
		
		switch(actualDialogo){
			
			case 0:
			actual=1; maximo=9; siguienteDialogo=4;
			
			break;
			
			case 1:
			actual=9; maximo=17; siguienteDialogo=4;
			break;
			
			case 2:
			actual=9; maximo=17; siguienteDialogo=4;
			
			break;
			
			case 3:
			actual=9; maximo=17; siguienteDialogo=4;
			
			break;
			
			
			case 4:
			actual=17; maximo=20; siguienteDialogo=8;
			
			break;
			
			
			case 5:
			actual=17; maximo=20; siguienteDialogo=8;
			break;
			
			
			case 6:
			actual=17; maximo=20; siguienteDialogo=8;
			break;
			
			case 7:
			actual=17; maximo=20; siguienteDialogo=8;
			break;
			
			case 8:
			actual=20; maximo=23; siguienteDialogo=9;
			break;
			
			case 9:
			actual=20; maximo=23; siguienteDialogo=12;
			break;
			
			case 10:
			actual=20; maximo=23; siguienteDialogo=12;
			break;
			
			case 11:
			actual=20; maximo=23; siguienteDialogo=12;
			break;
			
			
			case 12:
			actual=23; maximo=29; siguienteDialogo=13;
			break;
			
			case 13:
			actual=29; maximo=32; siguienteDialogo=15;
			break;
			
			case 14:
			actual=29; maximo=32; siguienteDialogo=15;
			break;
			
			case 15:
			actual=32; maximo=34; siguienteDialogo=15;
			break;
			
		}
		
		PlayerPrefs.SetInt(areaPropiedades.slot + "Nextdialogo"+personaje,siguienteDialogo);
		if(siguienteDialogo<areaPropiedades.mision)PlayerPrefs.SetInt(areaPropiedades.slot + "dialogo" + personaje, siguienteDialogo);
	}
	
	public  virtual  void personajeTexto(string personaje)
	{
		// Saved step defaults to 0. Names other than Irk, Desgal and Cendala leave actual and
		// maximo as they were, yet OnButton still plays lines under that name.
		int actualDialogo= PlayerPrefs.GetInt(areaPropiedades.slot + "dialogo" + personaje,0);
		
		switch(personaje){
			
			case "Irk":
			dialogosIRK(actualDialogo, personaje);
			break;
			
			case "Desgal":
			dialogosDesgal(actualDialogo, personaje);
			break;
			
			case "Cendala":
			dialogosCendala(actualDialogo, personaje);
			break;
		}
		
	}
	
	
	
	
	public  virtual  void OnButton(OnMouseEvents mouseEvent)
	{
		// Any id except restablecer counts as a character. Its range is picked first, and
		// dialogoFile is set before the first line is requested.
		string nombre= mouseEvent.id;
		switch(nombre){
			case "restablecer":
			break;
			
			default:
			personajeTexto(nombre);
			dialogoFile= nombre;
			
			pedirDialogos();
			break;
		}
		
	}
	
	
	/// <summary>
	/// Shows or hides every menu at once without touching the dialogue panel.
	/// </summary>
	public  virtual  void apagarObjetos(bool activar)
	{
		foreach(GameObject obj in menus){
			obj.SetActive(activar);
		}
	}
	
	
	public  virtual  void pedirDialogos()
	{
		// Each call shows one line and advances actual; repeated calls walk the range until actual
		// equals maximo.
		if(actual!= maximo){
			element.SetActive(false);
			cambiarPersonaje.comenzar=false;
			
			DialogData dial= DialogControl.GetDialog(dialogoFile,actual);
			
			
			for(int i=0; i<menus.Length; i++)
				menus[i].SetActive(false);
			dialogos.SetActive(true);
			
			// The panel gets "actor:line" as text and the actor name alone for its image.
			string texto= dial.actor+":"+dial.dialog;
			dialogos.BroadcastMessage("colocarTexto",texto);
			dialogos.BroadcastMessage("colocarImagen",dial.actor);
			
			actual++;
			
		}
		else{
			iniciarNormal();
			// From here on, scene-start calls for shared-pattern missions skip straight to the
			// menus.
			inicio=false;
		}
	}
}
