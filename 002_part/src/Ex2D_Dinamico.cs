/*
 * Shows either text or an atlas image on its object, and can swap the text through a fade.
 * colocarTexto stores the new text. It either writes the text at once or, when degradado is set,
 * resets the alphas and starts a fade. Update drives that fade through three states: fading out,
 * swapping in the stored text, then fading back in. colocarImagen swaps the sprite to a named
 * atlas entry.
 */
using UnityEngine;
using System;
public enum ex2DTipo {
	texto, 
	imagen
}
[System.Serializable]
public class Ex2D_Dinamico : MonoBehaviour
{
	public ex2DTipo tipo;
	public bool degradado;
	/// <summary>
	/// Fade state is "esperando" when idle, "transparente" while fading out and "aclarar" while
	/// fading in; Update compares these exact strings.
	/// </summary>
	string degradandoestado;
	
	private exSpriteFont ex2DTxT;
	private exSprite ex2D;
	
	string texTemp;
	public Ex2D_Dinamico ()
	{
		tipo = ex2DTipo.texto;
		degradandoestado = "esperando";
	}

	public virtual void Start ()
	{
		if (tipo == ex2DTipo.texto)
			ex2DTxT = (exSpriteFont)gameObject.GetComponent (typeof(exSpriteFont));
		else
			ex2D = (exSprite)gameObject.GetComponent (typeof(exSprite));
	}
	public virtual void colocarTexto (string text)
	{
		if (tipo == ex2DTipo.texto) {		
			// Kept so Update can write the text once the fade-out ends.
			texTemp = text;
			if (!degradado) {
				ex2DTxT = (exSpriteFont)gameObject.GetComponent (typeof(exSpriteFont));
				ex2DTxT.text = text;
				ex2DTxT.ForceUpdateMesh (ex2DTxT.meshFilter.mesh);
			} else {
				ex2DTxT = (exSpriteFont)gameObject.GetComponent (typeof(exSpriteFont));
				Color color = ex2DTxT.topColor;
				color.a = 1;
				ex2DTxT.topColor = color;
				color = ex2DTxT.botColor;
				color.a = 1;
				ex2DTxT.botColor = color;
				color = ex2DTxT.outlineColor;
				color.a = 1;
				ex2DTxT.outlineColor = color;
				degradandoestado = "transparente";
			}
		}
	}
	public virtual void colocarImagen (string id)
	{
		//si es tipo de imagen cambia la que posee el game Objeto por la que se pasa por parametro
		if (tipo == ex2DTipo.imagen) {
			if (id.Equals ("Capitán") || id.Equals ("Captain"))
				id = "Capitan";
			ex2D = (exSprite)gameObject.GetComponent (typeof(exSprite));
			int i = ex2D.atlas.GetIndexByName (id);
			ex2D.SetSprite (ex2D.atlas, i, false);
		}
	}
	public virtual void Update ()
	{
		if (degradado) {
			Color color;
			if (degradandoestado == "transparente") {
				color = ex2DTxT.topColor;
				// At 0.5 per second, alpha falls from 1 to 0.1 in about 1.8 seconds; only
				// topColor's alpha decides when the text is swapped.
				color.a = color.a - 0.5f * Time.deltaTime;
				ex2DTxT.topColor = color;
				
				
				color = ex2DTxT.botColor;
				color.a = color.a - 0.5f * Time.deltaTime;
				ex2DTxT.botColor = color;
				
				
				color = ex2DTxT.outlineColor;
				color.a = color.a - 0.5f * Time.deltaTime;
				ex2DTxT.outlineColor = color;
				
				if (ex2DTxT.topColor.a <= 0.1f) {
					ex2DTxT.text = texTemp;
					ex2DTxT.ForceUpdateMesh (ex2DTxT.meshFilter.mesh);
					degradandoestado = "aclarar";
				}
			} else if (degradandoestado == "aclarar") {
				color = ex2DTxT.topColor;
				color.a = color.a + 0.5f * Time.deltaTime;
				ex2DTxT.topColor = color;

				color = ex2DTxT.botColor;
				color.a = color.a + 0.5f * Time.deltaTime;
				ex2DTxT.botColor = color;

				color = ex2DTxT.outlineColor;
				color.a = color.a + 0.5f * Time.deltaTime;
				ex2DTxT.outlineColor = color;
				// Any overshoot past 1 is left as is; the fade ends and the state returns to
				// waiting.
				if (ex2DTxT.topColor.a >= 1f) {
					degradandoestado = "esperando";}
			}
		}
	}
}
