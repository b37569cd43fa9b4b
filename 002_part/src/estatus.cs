using System;
using UnityEngine;

[Serializable]
public partial class estatus : MonoBehaviour
{
	private exSpriteFont ex2dProperty;
	private string texto;
	private int id_;
	private int vitalidad;

	/// <summary>
	/// Out-of-range starting values force the first Update to rebuild the text.
	/// </summary>
	public estatus()
	{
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
		int ens = areaPropiedades.posicionActual[areaPropiedades.selector];
		int dmgFis = areaPropiedades.pedirDMGFiscio(ens);
		int dmgMag = areaPropiedades.pedirDMGMagico(ens);
		string hab1 = areaPropiedades.pedirHabilidad1(ens);
		string hab2 = areaPropiedades.pedirHabilidad2(ens);
		string hab3 = areaPropiedades.pedirHabilidad3(ens);
		string nombre = null;
		int personaje = ens;
		if (personaje == 0)
			nombre = "Irk";
		else if (personaje == 1)
			nombre = "Desgal";
		else if (personaje == 2)
			nombre = "Cendala";
		else if (personaje == 3)
			nombre = "Guardian";
		// Level is shown one-based. Damage is shown as a range from half the value to the value,
		// for example 30 gives 15-30.
		texto = "Level:" + (areaPropiedades.mejoras[ens] + 1) + "\n" + "Name: " + nombre + "\n" + "HP: " + areaPropiedades.vidaPersonajes[ens] + "-" + areaPropiedades.pedirVitalidades(ens) + "\n" + "F.Damage: " + (dmgFis / 2) + "-" + dmgFis + "\n" + "M.Damage: " + (dmgMag / 2) + "-" + dmgMag + "\n" + "H.1: " + traduc(hab1) + "\n" + "H.2: " + traduc(hab2) + "\n" + "H.3: " + traduc(hab3);
	}

	public virtual void Update()
	{
		int pos = areaPropiedades.posicionActual[areaPropiedades.selector];
		// Rebuilds the text only when the selected character or its HP changes.
		if (areaPropiedades.vidaPersonajes[pos] != vitalidad || id_ != areaPropiedades.posicionActual[areaPropiedades.selector])
		{
			colcarTexto();
			ex2dProperty.text = texto;
			ex2dProperty.ForceUpdateMesh(((exPlane) ex2dProperty).meshFilter.mesh);
			vitalidad = areaPropiedades.vidaPersonajes[pos];
			id_ = areaPropiedades.posicionActual[areaPropiedades.selector];
		}
	}

	/// <summary>
	/// Names not listed come out as "?".
	/// </summary>
	public virtual string traduc(string name)
	{
		string o = null;
		o = "?";
		string habilidad = name;
		if (habilidad == "Disparo laser")
			o = "Laser Shot";
		else if (habilidad == "Golpe electrico")
			o = "Electric Rod";
		else if (habilidad == "Doble ataque")
			o = "Double Attack";
		else if (habilidad == "Multidisparo")
			o = "Multishot";
		else if (habilidad == "Bola de Fuego")
			o = "Fireball";
		else if (habilidad == "Piruetas")
			o = "Pirouettes";
		else if (habilidad == "Aura de Fuego")
			o = "Aura of Fire";
		else if (habilidad == "Ojo felino")
			o = "Cat's Eye";
		return o;
	}
}
