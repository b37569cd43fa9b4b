/*
 * Shrinks a bar along x to the percentage valor.y/valor.x. It tints the bar green at 99% or more,
 * yellow above 40%, and red otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public partial class barraVidaPorcentaje : MonoBehaviour
{
	private bool size;
	private float sizeTotal;
	public GameObject material_;

	public barraVidaPorcentaje()
	{
		size = true;
	}

	public virtual void PonerVida(Vector2 valor)
	{
		if (size)
		{
			// The first call stores the full width; every later call scales from that value.
			sizeTotal = transform.localScale.x;
			size = false;
		}
		Color color;
		int max = (int) valor.x;
		int vida = (int) valor.y;
		// Integer math: max 150 and vida 60 give 40, which is red; a max of 0 makes the division
		// throw.
		int por = (vida * 100) / max;
		if (por >= 99)
			color = Color.green;
		else if (por > 40)
			color = Color.yellow;
		else
			color = Color.red;
		// Dividing alpha by 6 gives only a faint tint.
		color.a = color.a / 6;
		material_.renderer.material.SetColor("_TintColor", color);
		// A zero or negative percentage clamps the width to 0.
		if (por > 0)
		{
			Vector3 escala = transform.localScale;
			escala.x = sizeTotal * por / 100;
			transform.localScale = escala;
		}
		else
		{
			Vector3 escala = transform.localScale;
			escala.x = 0;
			transform.localScale = escala;
		}
	}
}
