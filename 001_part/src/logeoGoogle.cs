/*
 * Two seconds after start, asks the hosting web page to run its "logeo" function, and logeo then
 * handles a string result. One fixed marker loads the "desconected" scene and another swaps the
 * background texture and shows a registration prompt. Any other value becomes the player name,
 * primes webplayer and loads "logo".
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class logeoGoogle : MonoBehaviour {
	public GameObject fondo;
	public Texture2D textura;
	public exSpriteFont textoEx2D;
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(2f);
		Application.ExternalCall("logeo");
	}

	public virtual void logeo(string data)
	{
		if (data != "desconected12131353452344314342" && data != "waiting23131232321312342")
		{
			areaPropiedades.nombre = data;
			webplayer.web.dataInicial(0);
			// Sets the timer five seconds past the current time.
			webplayer.web.timer = Time.time + 5;
			webplayer.web.comenzar = true;
			Application.LoadLevel("logo");
		}
		else if (data == "desconected12131353452344314342")
		{
			Application.LoadLevel("desconected");
		}
		else if (data == "waiting23131232321312342")
		{
			fondo.renderer.material.mainTexture = textura;
			textoEx2D.text = "Bienvenido a Capelord RPG\npara registrarte presiona\nen el boton de              \ndebajo de la flecha";
			textoEx2D.ForceUpdateMesh(textoEx2D.meshFilter.mesh);
		}
	}
}
