/*
 * Shows the left and right selector arrows for a four-slot choice read from
 * areaPropiedades.posicionActual[areaPropiedades.selector]. At slot 0 only the right arrow shows,
 * at slot 3 only the left one shows, and at slots 1 and 2 both show. In the edge slots the
 * remaining arrow is moved to local x ±4.5, while the middle slots put both arrows at x 0. Update
 * redraws only when the slot changes.
 */
using System;
using UnityEngine;

[Serializable]
public partial class arrowsMove : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the left arrow and index 1 the right arrow; each needs a ParticleSystem.
	/// </summary>
	public GameObject[] arrrows;
	private int posActual;

	public arrowsMove()
	{
		// This value cannot match a real slot, so the first Update always redraws and records the
		// slot.
		posActual = 10000;
	}

	public virtual void Start()
	{
		detectarPosicion();
	}

	public virtual void detectarPosicion()
	{
		ParticleSystem iflecha1 = (ParticleSystem) arrrows[0].GetComponent(typeof(ParticleSystem));
		ParticleSystem iflecha2 = (ParticleSystem) arrrows[1].GetComponent(typeof(ParticleSystem));
		// Emission is switched off first; a slot outside 0–3 leaves both arrows silent and their
		// active state unchanged.
		iflecha1.enableEmission = false;
		iflecha2.enableEmission = false;
		int posicion = areaPropiedades.posicionActual[areaPropiedades.selector];
		if (posicion == 0)
		{
			arrrows[0].SetActive(false);
			arrrows[1].SetActive(true);
			Vector3 flechaDerecha = arrrows[1].transform.localPosition;
			flechaDerecha.x = 4.5f;
			arrrows[1].transform.localPosition = flechaDerecha;
			iflecha1.enableEmission = false;
			iflecha2.enableEmission = true;
		}
		else if (posicion == 1)
		{
			arrrows[0].SetActive(true);
			arrrows[1].SetActive(true);
			Vector3 flechaIzquierda = arrrows[0].transform.localPosition;
			flechaIzquierda.x = 0;
			arrrows[0].transform.localPosition = flechaIzquierda;
			Vector3 flechaDerecha = arrrows[1].transform.localPosition;
			flechaDerecha.x = 0;
			arrrows[1].transform.localPosition = flechaDerecha;
			iflecha1.enableEmission = true;
			iflecha2.enableEmission = true;
		}
		else if (posicion == 2)
		{
			arrrows[0].SetActive(true);
			arrrows[1].SetActive(true);
			Vector3 flechaIzquierda = arrrows[0].transform.localPosition;
			flechaIzquierda.x = 0;
			arrrows[0].transform.localPosition = flechaIzquierda;
			Vector3 flechaDerecha = arrrows[1].transform.localPosition;
			flechaDerecha.x = 0;
			arrrows[1].transform.localPosition = flechaDerecha;
			iflecha1.enableEmission = true;
			iflecha2.enableEmission = true;
		}
		else if (posicion == 3)
		{
			arrrows[1].SetActive(false);
			arrrows[0].SetActive(true);
			Vector3 flechaIzquierda = arrrows[0].transform.localPosition;
			flechaIzquierda.x = -4.5f;
			arrrows[0].transform.localPosition = flechaIzquierda;
			iflecha1.enableEmission = true;
			iflecha2.enableEmission = false;
		}
	}

	public virtual void Update()
	{
		if (posActual != areaPropiedades.posicionActual[areaPropiedades.selector])
		{
			detectarPosicion();
			// Recorded after the redraw so that later frames skip the work until the slot changes
			// again.
			posActual = areaPropiedades.posicionActual[areaPropiedades.selector];
		}
	}
}
