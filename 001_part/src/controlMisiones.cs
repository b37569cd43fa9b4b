/*
 * Runs the mission dialogue sequence and switches the scene between dialogue view and normal play.
 * Awake loads the current mission and player data from areaPropiedades, then calls verdialogos,
 * which picks a range of dialogue entries for that mission. That call may also advance and save
 * the mission, or load a cutscene scene. Each pedirDialogos call shows one entry from dialogoFile
 * and moves actual forward; when actual reaches maximo, iniciarNormal brings back the menus and
 * the static inicio flag is cleared. Character buttons go through personajeTexto to a
 * per-character method that reads and writes PlayerPrefs keys to choose that character's range.
 */
using UnityEngine;

[System.Serializable]
public class controlMisiones : MonoBehaviour {
	
	
	public bool selectorBoolean;
	public GameObject[] menus = new GameObject[4];
	public GameObject dialogos;
	public GameObject selector;
	/// <summary>
	/// actual is the index of the next entry pedirDialogos will show, and maximo is the exclusive
	/// end of the range. For example, actual 7 and maximo 10 show entries 7, 8 and 9.
	/// </summary>
	private int actual = 1;
	private int maximo = 4;
	private GameObject element;
	/// <summary>
	/// This is the file name passed to DialogControl.GetDialog: "Chapter1" for mission dialogue, or
	/// the clicked button's id for character dialogue.
	/// </summary>
	private string dialogoFile;
	/// <summary>
	/// While inicio is true, verdialogos(true) plays the mission dialogue instead of starting play
	/// directly. It is static, so the value is shared by every instance and outlives scene loads.
	/// </summary>
	[System.NonSerialized] public static bool inicio = true;
	
	/// <summary>
	/// This static counter is shared by every instance with selectorBoolean set, so each such Start
	/// moves it through 1, 2, 0, 1 and so on.
	/// </summary>
	[System.NonSerialized] public static int count;
	
	public GameObject campaignComplete;
	
	/// <summary>
	/// element must be found before verdialogos runs, because pedirDialogos and iniciarNormal both
	/// call SetActive on it. The mission must also be loaded first, because verdialogos switches on
	/// it.
	/// </summary>
	public virtual void Awake (){
		element = GameObject.FindWithTag("elements");
		areaPropiedades.mision = areaPropiedades.pedirMisionActual();
		areaPropiedades.cargarDatosPlayer();
		verdialogos(true);
		if (controlMisiones.inicio==true)
		{
			if (Publisher.disabled) return;
			if(Application.platform == RuntimePlatform.Android)
			{ 
			}
		}
	}
	
	public virtual void Start (){
		if (selectorBoolean){
			
			count++;
			
			// Example: from 2, the increment gives 3, which is reset to 0.
			if(count>2) count = 0; 
			
		}
		
	}

	/// <summary>
	/// When ini is false, the mission's dialogue always plays. When ini is true, it plays only
	/// while inicio is set; otherwise play starts straight away through iniciarNormal.
	/// </summary>
	public virtual void verdialogos (bool ini){
		dialogoFile = "Chapter1";
		
		Debug.Log(areaPropiedades.mision);
		
		MenuControl menuControl;
		
		switch(areaPropiedades.mision)
		{
			case 0:
				actual = 1;
				maximo = 7;
				menuControl = (MenuControl)menus[1].GetComponent("MenuControl");
				menuControl.cambiarPersonajesActivo = false;
				if(!ini)pedirDialogos();
				else
				{
					// If the stored count for this slot is 3 or more, mission 0 counts as done.
					// The mission becomes 1, 100 crystals are added, both are saved, and entries 7
					// to 9 play.
					int cristalesArea = PlayerPrefs.GetInt(areaPropiedades.slot+""+1+"minT",0);
					if(cristalesArea>=3)
					{
						actual = 7;
						maximo = 10;
						areaPropiedades.mision ++;
						areaPropiedades.cristales +=100;
						areaPropiedades.grabarMision(areaPropiedades.mision);
						areaPropiedades.grabarminerales(false);
						areaPropiedades.posicionActual[areaPropiedades.selector] = 1;
						pedirDialogos();
						break;
					}
					else
					{
						if(controlMisiones.inicio==true)pedirDialogos();
						else iniciarNormal();
					}
				}
			break;
			
			case 1:
				actual = 7;
				maximo = 10;
				// Character 1's life is set to 0 and its death is saved, and menus[1] receives
				// "activar" with false.
				areaPropiedades.vidaPersonajes[1] = 0;
				areaPropiedades.grabarMuertePlayer(1);
				areaPropiedades.grabarVidaPlayer();
				menus[1].BroadcastMessage("activar",false);
				areaPropiedades.posicionActual[areaPropiedades.selector] = 1;
				areaPropiedades.grabarMision(areaPropiedades.mision);
				menuControl = (MenuControl)menus[1].GetComponent("MenuControl");
				menuControl.cambiarPersonajesActivo = false;
					
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
				break;
			case 2:
				actual = 10;
				maximo = 13;
				areaPropiedades.grabarMision(areaPropiedades.mision);
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 3:
				// Mission 3 shows no dialogue. inicio is set before "animacion1" loads, so a later
				// verdialogos(true) plays dialogue instead of skipping it.
				inicio = true;
				areaPropiedades.posicionActual[areaPropiedades.selector] = 1;
				areaPropiedades.posicionActual[0] = 0;
				areaPropiedades.posicionActual[1] = 1;
				Application.LoadLevel("animacion1");
			break;
			case 4:
				actual = 13;
				maximo = 19;
				areaPropiedades.posicionActual[areaPropiedades.selector] = 1;
					areaPropiedades.posicionActual[0] = 0;
				areaPropiedades.posicionActual[1] = 1;
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 5:
				actual = 21;
				maximo = 24;
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 6:
				actual = 21;
				maximo = 24;
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 7:
				// Mission 7 always advances to 8 and saves before playing entries 24 to 30.
				areaPropiedades.mision ++;
				actual = 24;
				maximo = 31;
				areaPropiedades.grabarMision(areaPropiedades.mision);
				pedirDialogos();
			break;
			case 8:
				// Mission 8 advances to 9 only when both thresholds are met, and then plays
				// entries 31 to 33. Otherwise entries 25 to 30 play and the mission stays at 8.
				if(areaPropiedades.muertesTotal >= 100 && areaPropiedades.cristales >= 3000){
					areaPropiedades.mision ++;
					areaPropiedades.grabarMision(areaPropiedades.mision);
					actual = 31;
					maximo = 34;
					pedirDialogos();
				}
				else{
					actual = 25;
					maximo = 31;
					
					if(!ini)pedirDialogos();
					else
					{
						if(controlMisiones.inicio==true)pedirDialogos();
						else iniciarNormal();
					}
				}
				
			break;
			
			case 9:
					actual = 31;
					maximo = 34;
					if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 10:
					actual = 31;
					maximo = 34;
					if(!ini)pedirDialogos();
					else
					{
						if(controlMisiones.inicio==true)pedirDialogos();
						else iniciarNormal();
					}
			break;
			
			case 11:
					actual = 39;
					maximo = 41;
					if(!ini)pedirDialogos();
					else
					{
						if(controlMisiones.inicio==true)pedirDialogos();
						else iniciarNormal();
					}
			break;
			
			case 12:
				inicio = true;
				Application.LoadLevel("animacion4");
			break;
			
			case 13:
				actual = 41;
				maximo = 45;
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
			break;
			
			case 14:
				actual = 45;
				maximo = 47;
				if(!ini)pedirDialogos();
				else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
					else iniciarNormal();
				}
				break;
			
			case 15:
				actual = 47;
				maximo = 49;
				if(!ini)pedirDialogos();
					else
				{
					if(controlMisiones.inicio==true)pedirDialogos();
						else iniciarNormal();
				}
			
				// This panel is shown right after mission 15's dialogue or normal start begins,
				// and only if it has been assigned.
				if(campaignComplete!=null)
					campaignComplete.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// The vector's components are truncated into the range. For example, (5.9, 8) gives actual 5
	/// and maximo 8, so entry 5 shows now and later pedirDialogos calls show 6 and 7.
	/// </summary>
	public virtual void verdialogo (Vector2 propi){
		actual = (int)propi.x;
		maximo = (int)propi.y;
		dialogoFile = "Chapter1";
		pedirDialogos();
	}
	
	
	
	
	/// <summary>
	/// This restores the play view: it turns every menu on, hides the dialogue panel and turns
	/// element on. It then sends "iniciar" to this object and to the selector, and neither needs a
	/// receiver.
	/// </summary>
	public virtual void iniciarNormal (){
		
		
		int i;
		for ( i= 0; i< menus.Length; i++ )
				menus[i].SetActive(true);
		dialogos.SetActive(false);
		
		// Above mission 3, character switching is enabled. At mission 3 and below, menus[1] is
		// told to turn its shop off instead.
		if(areaPropiedades.mision > 3)
		{
			cambiarPersonaje.comenzar = true;
		}
		else
		{
			menus[1].BroadcastMessage("activarTienda",false);
		}
		
		
		
		element.SetActive(true);
		
		gameObject.SendMessage("iniciar",SendMessageOptions.DontRequireReceiver);
		if(selector != null)
		selector.SendMessage("iniciar",true,SendMessageOptions.DontRequireReceiver);
		
		
		// Missions 2 and 11 move on as soon as normal play starts: the mission is advanced, saved,
		// and the matching cutscene scene is loaded.
		if(areaPropiedades.mision == 2){
			areaPropiedades.mision ++;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			Application.LoadLevel("animacion1");
		}
		
		if(areaPropiedades.mision == 11){
			areaPropiedades.mision ++;
			areaPropiedades.grabarMision(areaPropiedades.mision);
			Application.LoadLevel("animacion4");
		}
	}
	
	/// <summary>
	/// The stored "Nextdialogo" index (default 1) replaces the passed index once the mission has
	/// reached it. For example, with mission 5 and a stored value of 4, case 4 plays entries 10 and
	/// 11 and stores 8 as the next index. An index outside 0 to 15 keeps the previous range and
	/// writes the stored value back unchanged.
	/// </summary>
	public virtual void dialogosDesgal (int actualDialogo, string personaje){
		
		int siguienteDialogo;
		int ndialogo =PlayerPrefs.GetInt(areaPropiedades.slot+"Nextdialogo"+personaje,1);
		if(ndialogo<=areaPropiedades.mision)
		{
			actualDialogo = ndialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,ndialogo); 
		}
		switch(actualDialogo)
		{
			case 0:
				actual = 1;
				maximo = 10;
				siguienteDialogo= 4;
			break;
			
			case 1:
				actual = 1;
				maximo = 10;
				siguienteDialogo= 4;
			break;
			
			case 2:
				actual = 5;
				maximo = 10;
				siguienteDialogo = 4;
			break;
			
			case 3:
				actual = 1;
				maximo = 10;
				siguienteDialogo = 4;
			break;
			
			case 4:
				actual = 10;
				maximo = 12;
				siguienteDialogo = 8;
			break;
			
			case 5:
				actual = 10;
				maximo = 12;
				siguienteDialogo = 8;
			break;
			
			case 6:
				actual = 10;
				maximo = 12;
				siguienteDialogo = 8;
			break;
			
			case 7:
				actual = 10;
				maximo = 12;
				siguienteDialogo = 8;
			break;
			
			case 8:
				actual = 10;
				maximo = 12;
				siguienteDialogo = 9;
			break;
			
			case 9:
				actual = 12;
				maximo = 13;
				siguienteDialogo = 12;
			break;
			
			case 10:
				actual = 12;
				maximo = 13;
				siguienteDialogo = 12;
			break;
			
			case 11:
				actual = 14;
				maximo = 17;
				siguienteDialogo = 13;
			break;
			
			case 12:
				actual = 14;
				maximo = 17;
				siguienteDialogo = 13;
			break;
			
			
			case 13:
				actual = 17;
				maximo = 21;
				siguienteDialogo = 14;
			break;
			
			case 14:
				actual = 17;
				maximo = 21;
				siguienteDialogo = 15;
			break;
			
			case 15:
				actual = 21;
				maximo = 24;
				siguienteDialogo = 16;
			break;
			
			default:
				siguienteDialogo = ndialogo;
			break;
		}
		// siguienteDialogo is the index this character starts from next time. The plain "dialogo"
		// key is only updated while siguienteDialogo is still below the current mission.
		PlayerPrefs.SetInt(areaPropiedades.slot+"Nextdialogo"+personaje,siguienteDialogo);
		if(siguienteDialogo<areaPropiedades.mision)
		PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,siguienteDialogo);
	}
	
	/// <summary>
	/// This follows the same scheme as dialogosDesgal but uses Irk's table. For example, at mission
	/// 0 the stored value 1 is above the mission, so the passed 0 picks entries 1 to 4 and stores
	/// 1. Once the mission reaches 1, case 1 is used and plays entries 5 and 6.
	/// </summary>
	public virtual void dialogosIRK (int actualDialogo, string personaje){
		
		int siguienteDialogo;
		int ndialogo =PlayerPrefs.GetInt(areaPropiedades.slot+"Nextdialogo"+personaje,1);
		
		if(ndialogo<=areaPropiedades.mision)
		{
			actualDialogo = ndialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,ndialogo); 
		}
		switch(actualDialogo)
		{
			case 0:
				actual = 1;
				maximo = 5;
				siguienteDialogo = 1;
			break;
			
			case 1:
				actual = 5;
				maximo = 7;
				siguienteDialogo = 4;
			break;
			
			case 2:
				actual = 5;
				maximo = 7;
				siguienteDialogo = 4;
			break;
			
			case 3:
				actual = 5;
				maximo = 7;
				siguienteDialogo = 4;
			break;
			
			case 4:
				actual = 5;
				maximo = 7;
				siguienteDialogo = 5;
			break;
			
			case 5:
				actual = 7;
				maximo = 9;
				siguienteDialogo = 6;
			break;
			
			case 6:
				actual = 9;
				maximo = 11;
				siguienteDialogo = 9;
			break;
			
			case 7:
				actual = 9;
				maximo = 11;
				siguienteDialogo = 9;
			break;
			
			case 8:
				actual = 9;
				maximo = 11;
				siguienteDialogo = 9;
			break;
			
			case 9:
				actual = 9;
				maximo = 11;
				siguienteDialogo = 10;
			break;
			
			case 10:
				actual = 11;
				maximo = 14;
				siguienteDialogo = 12;
			break;
			
			case 11:
				actual = 11;
				maximo = 14;
				siguienteDialogo = 13;
			break;
			
			case 12:
				actual = 11;
				maximo = 14;
				siguienteDialogo = 13;
			break;
			
			case 13:
				actual = 14;
				maximo = 16;
				siguienteDialogo = 14;
			break;
			
			case 14:
				actual =14;
				maximo = 16;
				siguienteDialogo = 15;
			break;
			
			
			case 15:
				actual = 16;
				maximo = 22;
				siguienteDialogo = 16;
			break;
			
			default:
				siguienteDialogo = ndialogo;
			break;
		}
		PlayerPrefs.SetInt(areaPropiedades.slot+"Nextdialogo"+personaje,siguienteDialogo);
		
		if(siguienteDialogo<areaPropiedades.mision)
		PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,siguienteDialogo);
	}

	/// <summary>
	/// This follows the same PlayerPrefs scheme as the other character methods, using Cendala's
	/// table. Entry ranges here run up to 34.
	/// </summary>
	public virtual void dialogosCendala (int actualDialogo, string personaje){
		
		int siguienteDialogo;
		
		int ndialogo =PlayerPrefs.GetInt(areaPropiedades.slot+"Nextdialogo"+personaje,1);
		
		if(ndialogo<=areaPropiedades.mision)
		{
			actualDialogo = ndialogo;
			PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,ndialogo); 
		}
		
		Debug.Log(areaPropiedades.mision+" , "+actualDialogo);
		
		switch(actualDialogo)
		{
			case 0:
				actual = 1;
				maximo = 9;
				siguienteDialogo= 4;
			break;
			
			case 1:
				actual = 9;
				maximo = 17;
				
				siguienteDialogo= 4;
			break;
			
			case 2:
				actual = 9;
				maximo = 17;
				
				siguienteDialogo= 4;
			break;
			
			case 3:
				actual = 9;
				maximo = 17;
				siguienteDialogo = 4;
			break;
			
			case 4:
				actual = 17;
				maximo = 20;
				
				siguienteDialogo = 8;
			break;
			
			case 5:
				actual = 17;
				maximo = 20;
				
				siguienteDialogo = 8;
			break;
			
			case 6:
				actual = 17;
				maximo = 20;
				
				siguienteDialogo = 8;
			break;
			
			case 7:
				actual = 17;
				maximo = 20;
				
				siguienteDialogo = 8;
			break;
			
			case 8:
				actual = 20;
				maximo = 23;
				
				siguienteDialogo = 9;
			break;
			
			case 9:
				actual = 20;
				maximo = 23;
				
				siguienteDialogo = 12;
			break;
			
			
			case 10:
				actual = 20;
				maximo = 23;
				
				siguienteDialogo = 12;
			break;
			
			case 11:
				actual = 20;
				maximo = 23;
				
				siguienteDialogo = 12;
			break;
			
			case 12:
				actual = 23;
				maximo = 29;
				
				siguienteDialogo = 13;
			break;
			
			
			case 13:
				actual = 29;
				maximo = 32;
				
				siguienteDialogo = 15;
			break;
			
			case 14:
				actual = 29;
				maximo = 32;
				
				siguienteDialogo = 15;
			break;
			
			case 15:
				actual = 32;
				maximo = 34;
				
				siguienteDialogo = 15;
			break;
			
			default:
				siguienteDialogo = ndialogo;
			break;
		}
		PlayerPrefs.SetInt(areaPropiedades.slot+"Nextdialogo"+personaje,siguienteDialogo);
		
			if(siguienteDialogo<areaPropiedades.mision)
			PlayerPrefs.SetInt(areaPropiedades.slot+"dialogo"+personaje,siguienteDialogo);
		
	}

	/// <summary>
	/// The "dialogo" key defaults to 0, while the "Nextdialogo" key read by the character methods
	/// defaults to 1. A name other than the three listed leaves actual and maximo unchanged.
	/// </summary>
	public virtual void personajeTexto (string personaje)
	{
		int dialogo = PlayerPrefs.GetInt(areaPropiedades.slot+"dialogo"+personaje,0);
		switch(personaje)
		{ 
			case "Irk":
				dialogosIRK(dialogo,personaje);
			break;
			
			case "Desgal":
				dialogosDesgal(dialogo,personaje);
			break;
			
			case "Cendala":
				dialogosCendala(dialogo,personaje);
			break;
		}
	}


	/// <summary>
	/// The button id is used both as the character name and as the dialogue file. The range must
	/// therefore be chosen before pedirDialogos reads entries from that file.
	/// </summary>
	public virtual void OnButton (OnMouseEvents mouseEvent){
		string id = mouseEvent.id;
		if(id == "restablecer")return;
		personajeTexto(id);
		dialogoFile = id;
		pedirDialogos();
	}
	
	/// <summary>
	/// This turns every menu on or off together and touches nothing else.
	/// </summary>
	public virtual void apagarObjetos (bool activar){
		for ( int i= 0; i< menus.Length; i++ )
				menus[i].SetActive(activar);
	}

	/// <summary>
	/// Each call shows one entry and moves actual forward, so it must be called once per step until
	/// the range is used up. The text is formatted as "actor:dialog", and the image is picked by
	/// the actor's name.
	/// </summary>
	public virtual void pedirDialogos (){
	if ( maximo != actual){
		element.SetActive(false);
		// Play objects and character switching stay off while dialogue is showing; iniciarNormal
		// turns them back on at the end.
		cambiarPersonaje.comenzar = false;
		DialogData data = DialogControl.GetDialog(dialogoFile,actual);
		
		int i;
		
		for ( i= 0; i< menus.Length; i++ )
				menus[i].SetActive(false);
		dialogos.SetActive(true);
		
		string text = data.actor+":"+data.dialog;
		dialogos.BroadcastMessage("colocarTexto",text);
		
		dialogos.BroadcastMessage("colocarImagen",data.actor);
		
		actual++;
		}
		else{
			// inicio is cleared after normal play starts, so a later verdialogos(true) skips the
			// dialogue until a cutscene case sets inicio again.
			iniciarNormal();
			inicio = false;
		}
	}
	
}
