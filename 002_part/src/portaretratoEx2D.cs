/*
 * Tells child portraits which characters to show as primary and secondary, based on
 * areaPropiedades.selector and the two entries of posicionActual. Start waits one second and then
 * makes the same choice as actualizarPortaretratos. Both messages go to this object and its
 * children through BroadcastMessage, and a missing receiver is allowed.
 */
using UnityEngine;
using System.Collections;

public class portaretratoEx2D : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(1);
		int actual = areaPropiedades.selector;

		int primero = areaPropiedades.posicionActual[0];
		int segundo = areaPropiedades.posicionActual[1];
		// Selector 0 keeps the order of posicionActual; any other value swaps it, so slot 1's
		// character becomes primary.
		if(actual == 0)
		{
			// When both slots hold the same character, the value 4 is sent for the other slot
			// instead of repeating the character.
			if(primero != segundo)
			{
				this.BroadcastMessage("cambiarPersonajePrimario",primero,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",segundo,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.BroadcastMessage("cambiarPersonajePrimario",primero,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",4,SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			if(primero != segundo)
			{
				this.BroadcastMessage("cambiarPersonajePrimario",segundo,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",primero,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				// Example: selector 1 with positions 2 and 2 sends primary 4 and secondary 2.
				this.BroadcastMessage("cambiarPersonajePrimario",4,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",primero,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	public virtual  void  actualizarPortaretratos ( int actual){
		// The argument is ignored; actual is always replaced by the current selector.
		actual = areaPropiedades.selector;

		int primero = areaPropiedades.posicionActual[0];
		int segundo = areaPropiedades.posicionActual[1];
		if(actual == 0)
		{
			if(primero != segundo)
			{
				this.BroadcastMessage("cambiarPersonajePrimario",primero,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",segundo,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.BroadcastMessage("cambiarPersonajePrimario",primero,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",4,SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			if(primero != segundo)
			{
				this.BroadcastMessage("cambiarPersonajePrimario",segundo,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",primero,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.BroadcastMessage("cambiarPersonajePrimario",4,SendMessageOptions.DontRequireReceiver);			
				this.BroadcastMessage("cambiarPersonajeSegundario",primero,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
