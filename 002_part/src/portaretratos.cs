using UnityEngine;

/// <summary>
/// Portrait HUD for two heroes. Slot L is posicionActual[0] and slot R is posicionActual[1]. The
/// active slot is drawn at 0.5 alpha and the other at 0.25.
/// </summary>
public class portaretratos : MonoBehaviour {
	public Texture[] retratosL;
	public Texture[] retratosR;
	public GUIText[] textos;
	public GUIText[] textosSombra;
	public GameObject retratoL;
	public GameObject retratoR;
	public GameObject portaretratoL;
	public GameObject portaretratoR;
	public GameObject sonidoNormal;
	public GameObject sonidoLargo;
	public GameObject marcadorL;//diferencia los personajes que estan vivos y controlados de los muertos sin control
	public GameObject marcadorR;
	public bool selectorScreen = true;//para saber si es la pantalla de seleccion
	
	private int selectorActual;
	private int temp_;
	
	// Use this for initialization
	void Start () {
		// Unlock flags 0 and 3 are always set on load.
		areaPropiedades.bloqueos[0] = 1;
		areaPropiedades.bloqueos[3] = 1;
		selectorActual = areaPropiedades.selector;
		opacidadSelector();
		// bloqueos[1] of 0 means the mercenary is locked, so the right slot is hidden.
		if(areaPropiedades.bloqueos[1] == 0)
		{
			portaretratoR.SetActive(false);
			retratoR.SetActive(false);
			textos[1].gameObject.SetActive(false);
			textosSombra[1].gameObject.SetActive(false);
			
		}
		else if (!selectorScreen && inteligeniaNPC.playerTotal == 1)//si solo hay 1 personaje
		{
			portaretratoR.SetActive(false);//apaga el retrato del personaje de refuerzo si lo hay
			retratoR.SetActive(false);
			textos[1].gameObject.SetActive(false);
			textosSombra[1].gameObject.SetActive(false);
		}
		
	}
	
	public virtual  void  activarMerc (){
		portaretratoR.SetActive(true);
		retratoR.SetActive(true);
		textos[1].gameObject.SetActive(true);
		textosSombra[1].gameObject.SetActive(true);
	}
	
	public virtual  void  prenderPortaretratos (){		
		portaretratoR.SetActive(true);
		retratoR.SetActive(true);
		textos[1].gameObject.SetActive(true);
		textosSombra[1].gameObject.SetActive(true);
	}
	
	public virtual  void  crearSonidos ( GameObject sonido){
		GameObject sonidos;
		// The sound is parented to the main camera so it plays at the listener, and it is removed
		// after 2 seconds.
		sonidos = Instantiate (sonido,Camera.main.transform.position,this.transform.rotation) as GameObject;
		sonidos.transform.parent = Camera.main.transform;
		Destroy(sonidos,2);
	}
	
	public virtual  void  opacidadSelector (){
		if(areaPropiedades.selector == 0)
		{
			Color colorPortaL = portaretratoL.guiTexture.color;
			colorPortaL.a = 0.5f;
			portaretratoL.guiTexture.color = colorPortaL;
			Color colorRetratoL = retratoL.guiTexture.color;
			colorRetratoL.a = 0.5f;
			retratoL.guiTexture.color = colorRetratoL;
			Color colorPortaR = portaretratoR.guiTexture.color;
			colorPortaR.a = 0.25f;
			portaretratoR.guiTexture.color = colorPortaR;
			Color colorRetratoR = retratoR.guiTexture.color;
			colorRetratoR.a = 0.25f;
			retratoR.guiTexture.color = colorRetratoR;
			marcadorL.SendMessage("activar",true);
			marcadorR.SendMessage("activar",false);
			if(!selectorScreen)
			{
				textos[0].text = "Player";
				textosSombra[0].text = "Player";
				textos[1].text = "Co-op";
				textosSombra[1].text = "Co-op";
			}
		}
		else
		{
			Color colorPortaR = portaretratoR.guiTexture.color;
			colorPortaR.a = 0.5f;
			portaretratoR.guiTexture.color = colorPortaR;
			Color colorRetratoR = retratoR.guiTexture.color;
			colorRetratoR.a = 0.5f;
			retratoR.guiTexture.color = colorRetratoR;
			Color colorPortaL = portaretratoL.guiTexture.color;
			colorPortaL.a = 0.25f;
			portaretratoL.guiTexture.color = colorPortaL;
			Color colorRetratoL = retratoL.guiTexture.color;
			colorRetratoL.a = 0.25f;
			retratoL.guiTexture.color = colorRetratoL;
			marcadorL.SendMessage("activar",false);
			marcadorR.SendMessage("activar",true);
			if(!selectorScreen)
			{
				textos[1].text = "Player";
				textosSombra[1].text = "Player";
				textos[0].text = "Co-op";
				textosSombra[0].text = "Co-op";
			}
		}
		// A different sound plays depending on whether the two positions hold different heroes.
		if(areaPropiedades.selector != selectorActual)
		{
			if(areaPropiedades.posicionActual[0] - areaPropiedades.posicionActual[1] != 0)
				crearSonidos(sonidoLargo);
			else
				crearSonidos(sonidoNormal);
			selectorActual = areaPropiedades.selector;
		}
	}
	// Update is called once per frame
	 void  Update (){
		// posicionActual values index the portrait arrays. Texture 4 is used for an empty right
		// slot, which is either a duplicate or 100.
		retratoL.guiTexture.texture = retratosL[areaPropiedades.posicionActual[0]];
		if(areaPropiedades.posicionActual[1] == areaPropiedades.posicionActual[0] || areaPropiedades.posicionActual[1]== 100)
		{
			retratoR.guiTexture.texture = retratosL[4];
		}
	       else
		retratoR.guiTexture.texture = retratosR[areaPropiedades.posicionActual[1]];
		selectorCharacter();
		// Reapplies opacity when the selector changed elsewhere, such as a switch made during
		// gameplay.
		if(areaPropiedades.selector != selectorActual)
		{
			opacidadSelector();
			selectorActual  = areaPropiedades.selector;
		}
		// This runs every frame, so this check and activarMerc override any show or hide done in
		// Start.
		if(!selectorScreen && inteligeniaNPC.playerTotal == 1)
		{
			portaretratoR.SetActive(false);//apaga el retrato del personaje de refuerzo si lo hay
			retratoR.SetActive(false);
			textos[1].gameObject.SetActive(false);
			textosSombra[1].gameObject.SetActive(false);
		}
		else if(areaPropiedades.bloqueos[1] != 0)//si has desbloqueado al mercenario
			activarMerc();
	}
	
	public virtual  void  selectorCharacter (){
		// Función básica para la selección de personajes con el ratón
		if(Input.GetMouseButtonDown(0) && portaretratoL.guiTexture.HitTest(Input.mousePosition))//si apretas el boton izquierdo del raton mientras está el raton en el retrato de renvevik
		{
			if(selectorScreen){//si es la pantalla de selector
				areaPropiedades.selector = 0;		//dejalo cambiar sin condiciones
				opacidadSelector();
		}
		else if(!camaraSeguir.cambiandoCamaras && inteligeniaNPC.playerTotal > 1 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]]>0)//si estas utilizando el mercenario y puedes cambiar la camara
		       areaPropiedades.selector = 0; //cambias el heroe que controlas
		}
		if(Input.GetMouseButtonDown(0) && portaretratoR.guiTexture.HitTest(Input.mousePosition))
		{
			// The right portrait only reacts once the mercenary is unlocked.
			if(areaPropiedades.bloqueos[1] != 0)
			{
				if(selectorScreen){
				areaPropiedades.selector = 1;
				opacidadSelector();}
				else if(!camaraSeguir.cambiandoCamaras && inteligeniaNPC.playerTotal > 1 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]]>0)//si estas utilizando el mercenario y puedes cambiar la camara
		       areaPropiedades.selector = 1; //cambias el heroe que controlas
			}
		}
	}
    
}
