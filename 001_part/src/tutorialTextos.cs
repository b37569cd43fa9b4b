/*
 * Broadcasts one dialog line, looked up by id in Documento, to the dialogos object, prefixed by
 * the actor when actor is set, and also loads scenes by name.
 */
using UnityEngine;

[System.Serializable]
public class tutorialTextos : MonoBehaviour
{
	public GameObject dialogos;
	public bool	actor;
	public string Documento="Tutorial";
	DialogData dialogo;
	
	public void Start ()
	{
	
	}
	
	public void  ponerdialogo (int  id ){

		dialogo=DialogControl.GetDialog(Documento,id);
		if(actor)
		dialogos.BroadcastMessage("colocarTexto",dialogo.actor+dialogo.dialog);
		else 
		dialogos.BroadcastMessage("colocarTexto",dialogo.dialog);
		
	}
	
	public  void  cargaNivel (string  id ){
		// load an scene with its paramater.

		Application.LoadLevel(id);
		
	}
}
