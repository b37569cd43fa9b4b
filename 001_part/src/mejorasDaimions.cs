/*
 * Keeps a level set through actualizarLVL and writes the race, that level, and the upgrade's HP
 * and damage from areaPropiedades into this GameObject's text.
 */
using System;
using UnityEngine;

[Serializable]
public class mejorasDaimions : MonoBehaviour {
	public string raza;
	private int lvl;
	private exSpriteFont ex2dProperty;
	public mejorasDaimions()
	{
		raza = "Ubilisk";
	}

	public virtual void actualizarLVL(int lvl_)
	{
		lvl = lvl_;
	}

	public virtual void actualizarTexto(int mejora)
	{
		int hp = areaPropiedades.daimionspedirHP(mejora);
		int dmg = areaPropiedades.daimionspedirDMGFiscio(mejora);
		// Looked up on every call, so an exSpriteFont must be on this GameObject.
		ex2dProperty = (gameObject.GetComponent(typeof(exSpriteFont)) as exSpriteFont);
		ex2dProperty.text = raza + " lvl " + lvl + "\n" + "HP = " + hp + "\n" + "DMG = " + dmg;
	}
}
