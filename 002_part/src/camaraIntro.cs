/*
 * Each frame moves the camera toward posiciones[id] at velocidad units per second, and rotates it
 * toward that point's local rotation at velocidadRotation degrees per second. cambiarID picks the
 * target and cambiarVelocidad sets the speed.
 */
using System;
using UnityEngine;

[Serializable]
public partial class camaraIntro : MonoBehaviour
{
	public Transform camara;
	public float velocidad;
	public float velocidadRotation;
	public Transform[] posiciones;
	public int id;

	public camaraIntro()
	{
		velocidad = 2;
		velocidadRotation = 2;
	}

	public virtual void cambiarID(int id_)
	{
		id = id_;
	}

	public virtual void cambiarVelocidad(int id_)
	{
		velocidad = id_;
	}

	public virtual void Update()
	{
		// MoveTowards never overshoots; id must be a valid index into posiciones.
		camara.position = Vector3.MoveTowards(camara.position, posiciones[id].position, velocidad * Time.deltaTime);
		camara.localRotation = Quaternion.RotateTowards(camara.localRotation, posiciones[id].localRotation, velocidadRotation * Time.deltaTime);
	}
}
