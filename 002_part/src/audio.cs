/*
 * On Start, plays the chosen sound here through EfectosEspeciales.efectosE.
 */
using UnityEngine;

[System.Serializable]
public class audio : MonoBehaviour
{
	public efectoSoud sonido;
	public audio()
	{
	}
	
	public virtual void Start ()
	{
		EfectosEspeciales.efectosE.crearSonido(sonido,this.transform.position);
	}
}
