/*
 * Plays the intro as a timed coroutine, showing numbered lines from the Intro dialogue file. At
 * fixed delays it broadcasts scene cues to this object and its children. After about 76.5 seconds
 * of waits it loads the plugin scene, which OnButton also loads at once.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class intro : MonoBehaviour
{
	public GameObject Obelisk;
	public GameObject dialogos;
	private DialogData dialogo;
	
	public  virtual  IEnumerator Start ()
	{
		
		//tiempo 0 
		ponerdialogo(1);
		yield return new WaitForSeconds(2);
		//tiempo 2 
		this.BroadcastMessage("cambiarID",1);
		
		yield return new WaitForSeconds(5);
		
		//tiempo 7
		ponerdialogo(2);
		this.BroadcastMessage("habrirLibro");
		
		yield return new WaitForSeconds(2);
		
		this.BroadcastMessage("cambiarVelocidad",3);
		this.BroadcastMessage("cambiarID",2);
		
		yield return new WaitForSeconds(4);
		
		this.BroadcastMessage("cambiarID",3);
		
		yield return new WaitForSeconds(4);
		this.BroadcastMessage("cambiarHojas",1);
		ponerdialogo(3);
		yield return new WaitForSeconds(1);
		
		this.BroadcastMessage("cambiarID",4);
		
		
		
		yield return new WaitForSeconds(4);
		ponerdialogo(4);
		
		yield return new WaitForSeconds(6);
		
		ponerdialogo(5);
		
		
		this.BroadcastMessage("crearPArticulas");
		
		this.BroadcastMessage("colocarMusica",1);
		
		this.BroadcastMessage("cambiarHojas",2);
		
		yield return new WaitForSeconds(9);
		
		ponerdialogo(6);
		
		this.BroadcastMessage("cambiarHojas",3);
		
		yield return new WaitForSeconds(9);
		ponerdialogo(7);
		
		this.BroadcastMessage("colocarMusica",2);
		
		this.BroadcastMessage("cambiarHojas",4);
		
		
		yield return new WaitForSeconds(4.5f);
		ponerdialogo(8);
		
		yield return new WaitForSeconds(4.5f);
		
		ponerdialogo(9);
		this.BroadcastMessage("cambiarHojas",5);
		
		
		yield return new WaitForSeconds(5);
		ponerdialogo(10);
		
		yield return new WaitForSeconds(5);
		//tiempo 65
		
		ponerdialogo(11);
		
		
		// These cues go to this object's hierarchy; only the Obelisk cue below targets a separate
		// object.
		this.BroadcastMessage("cambiarVelocidad",6);
		this.BroadcastMessage("cerrarLibro");
		this.BroadcastMessage("cambiarID",5);
		
		
		yield return new WaitForSeconds(1.5f);
		this.BroadcastMessage("cambiarVelocidad",80);
		this.BroadcastMessage("cambiarID",6);
		
		yield return new WaitForSeconds(2);
		// Sent to Obelisk alone, not broadcast to its children.
		Obelisk.SendMessage("cambiarID",1);
		yield return new WaitForSeconds(8);
		
		Application.LoadLevel("plugin");
		
	}
	
	
	public  virtual  void ponerdialogo(int id)
	{
		// Only the line text is shown, without the "actor:" prefix used in mission dialogue.
		dialogo= DialogControl.GetDialog("Intro" , id);
		dialogos.BroadcastMessage("colocarTexto",dialogo.dialog);
	}
	
	public  virtual  void OnButton(OnMouseEvents mouseEvent)
	{
		Application.LoadLevel("plugin");
	}
}
