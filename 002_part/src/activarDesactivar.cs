/*
 * Dims or restores one menu element. A call with false sets alpha to 0.25, and a call with true
 * sets it back to 1. For a sprite this changes exSprite.color; for a font it changes the
 * exSpriteFont top, bottom and shadow colors. Each of the three public methods acts only when the
 * menu field equals its own menu kind (start, mision or tienda). A caller can therefore signal
 * every element, and only those belonging to that menu react. Sprite elements also enable or
 * disable their collider to match, while font elements leave it alone.
 */
using System;
using UnityEngine;

[Serializable]
public partial class activarDesactivar : MonoBehaviour
{
	/// <summary>
	/// Decides which one of activar, activarMision and activarTienda has any effect; the other two
	/// only refetch the component and return.
	/// </summary>
	public menuTipo menu = menuTipo.start;
	/// <summary>
	/// imagen means a sprite with a collider; any other value is handled as a font element.
	/// </summary>
	public ex2Dtipo tipo = ex2Dtipo.imagen;
	private exSprite ex2D;
	private exSpriteFont ex2DF;

	public virtual void Start()
	{
		// Only the component matching tipo is fetched, so the other field stays null and tipo must
		// match what is attached to the object.
		if (tipo == ex2Dtipo.imagen)
			ex2D = (exSprite) this.gameObject.GetComponent(typeof(exSprite));
		else
			ex2DF = (exSpriteFont) this.gameObject.GetComponent(typeof(exSpriteFont));
	}

	public virtual void activar(bool activado)
	{
		// Fetched again on every call, so the method works even when it is called before Start has
		// run.
		if (tipo == ex2Dtipo.imagen)
			ex2D = (exSprite) this.gameObject.GetComponent(typeof(exSprite));
		else
			ex2DF = (exSpriteFont) this.gameObject.GetComponent(typeof(exSpriteFont));
		if (menu == menuTipo.start)
		{
			if (activado)
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					// An alpha of 1 marks the element as available.
					color.a = 1;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 1;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 1;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 1;
					ex2DF.shadowColor = colorShadow;
					// The mesh is rebuilt after the three colors change, so the new alpha appears
					// on screen.
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			else
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					// An alpha of 0.25 keeps the element visible but faded.
					color.a = 0.25f;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 0.25f;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 0.25f;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 0.25f;
					ex2DF.shadowColor = colorShadow;
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			// Only sprites toggle their collider, so a faded sprite also stops taking collider
			// hits.
			if (tipo == ex2Dtipo.imagen)
				this.gameObject.collider.enabled = activado;
		}
	}

	public virtual void activarMision(bool activado)
	{
		if (tipo == ex2Dtipo.imagen)
			ex2D = (exSprite) this.gameObject.GetComponent(typeof(exSprite));
		else
			ex2DF = (exSpriteFont) this.gameObject.GetComponent(typeof(exSpriteFont));
		// Same logic as activar, but it reacts only to elements of the mision menu.
		if (menu == menuTipo.mision)
		{
			if (activado)
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					color.a = 1;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 1;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 1;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 1;
					ex2DF.shadowColor = colorShadow;
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			else
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					color.a = 0.25f;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 0.25f;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 0.25f;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 0.25f;
					ex2DF.shadowColor = colorShadow;
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			if (tipo == ex2Dtipo.imagen)
				this.gameObject.collider.enabled = activado;
		}
	}

	public virtual void activarTienda(bool activado)
	{
		if (tipo == ex2Dtipo.imagen)
			ex2D = (exSprite) this.gameObject.GetComponent(typeof(exSprite));
		else
			ex2DF = (exSpriteFont) this.gameObject.GetComponent(typeof(exSpriteFont));
		// Same logic again, but for elements of the tienda menu.
		if (menu == menuTipo.tienda)
		{
			if (activado)
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					color.a = 1;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 1;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 1;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 1;
					ex2DF.shadowColor = colorShadow;
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			else
				if (tipo == ex2Dtipo.imagen)
				{
					Color color = ex2D.color;
					color.a = 0.25f;
					ex2D.color = color;
				}
				else
				{
					Color colorTop = ex2DF.topColor;
					colorTop.a = 0.25f;
					ex2DF.topColor = colorTop;
					Color colorBot = ex2DF.botColor;
					colorBot.a = 0.25f;
					ex2DF.botColor = colorBot;
					Color colorShadow = ex2DF.shadowColor;
					colorShadow.a = 0.25f;
					ex2DF.shadowColor = colorShadow;
					ex2DF.ForceUpdateMesh(ex2DF.meshFilter.mesh);
				}
			if (tipo == ex2Dtipo.imagen)
				this.gameObject.collider.enabled = activado;
		}
	}
}
