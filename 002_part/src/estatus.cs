/*
 * Shows stat text for the character chosen by
 * areaPropiedades.posicionActual[areaPropiedades.selector] on this object's exSpriteFont.
 * colcarTexto builds the string from areaPropiedades queries. Update pushes the string to the font
 * and rebuilds the mesh only when the chosen character or that character's HP differs from the
 * cached values.
 */
using System;
using UnityEngine;

[Serializable]
public partial class estatus : MonoBehaviour
{
	private exSpriteFont ex2dProperty;
	private string texto;
	private int id_;
	private int vitalidad;

	public estatus()
	{
		// These are the starting values for the first comparison in Update, so the first frame
		// writes the text unless the real id and HP happen to equal them.
		id_ = 1000;
		vitalidad = 100000;
	}

	public virtual void Start()
	{
		ex2dProperty = (exSpriteFont) this.gameObject.GetComponent(typeof(exSpriteFont));
		colcarTexto();
	}

	public virtual void colcarTexto()
	{
		int personaje = areaPropiedades.posicionActual[areaPropiedades.selector];
		int dmgFis = areaPropiedades.pedirDMGFiscio(personaje);
		int dmgMag = areaPropiedades.pedirDMGMagico(personaje);
		string hab1 = areaPropiedades.pedirHabilidad1(personaje);
		string hab2 = areaPropiedades.pedirHabilidad2(personaje);
		string hab3 = areaPropiedades.pedirHabilidad3(personaje);
		// A slot outside 0–3 leaves nombre null, which shows as empty text in the concatenation.
		string nombre = null;
		if (personaje == 0)
			nombre = "Irk";
		else if (personaje == 1)
			nombre = "Desgal";
		else if (personaje == 2)
			nombre = "Cendala";
		else if (personaje == 3)
			nombre = "Guardian";
		// Level is upgrades plus 1. Each damage value is shown as a half-to-full range using
		// integer division, so 25 shows as "12-25".
		texto = "Level:" + (areaPropiedades.mejoras[personaje] + 1) + "\n" + "Name: " + nombre + "\n" + "HP: " + areaPropiedades.vidaPersonajes[personaje] + "-" + areaPropiedades.pedirVitalidades(personaje) + "\n" + "F.Damage: " + (dmgFis / 2) + "-" + dmgFis + "\n" + "M.Damage: " + (dmgMag / 2) + "-" + dmgMag + "\n" + "H.1: " + traduc(hab1) + "\n" + "H.2: " + traduc(hab2) + "\n" + "H.3: " + traduc(hab3);
	}

	public virtual void Update()
	{
		int pos = areaPropiedades.posicionActual[areaPropiedades.selector];
		// A change in either the character or its HP triggers a rebuild.
		if (areaPropiedades.vidaPersonajes[pos] != vitalidad || id_ != areaPropiedades.posicionActual[areaPropiedades.selector])
		{
			colcarTexto();
			ex2dProperty.text = texto;
			ex2dProperty.ForceUpdateMesh(ex2dProperty.meshFilter.mesh);
			vitalidad = areaPropiedades.vidaPersonajes[pos];
			id_ = areaPropiedades.posicionActual[areaPropiedades.selector];
		}
	}

	public virtual string traduc(string name)
	{
		// Any skill name not listed below shows as "?".
		string traduccion = "?";
		if (name == "Disparo laser")
			traduccion = "Laser Shot";
		else if (name == "Golpe electrico")
			traduccion = "Electric Rod";
		else if (name == "Doble ataque")
			traduccion = "Double Attack";
		else if (name == "Multidisparo")
			traduccion = "Multishot";
		else if (name == "Bola de Fuego")
			traduccion = "Fireball";
		else if (name == "Piruetas")
			traduccion = "Pirouettes";
		else if (name == "Aura de Fuego")
			traduccion = "Aura of Fire";
		else if (name == "Ojo felino")
			traduccion = "Cat's Eye";
		return traduccion;
	}
}
