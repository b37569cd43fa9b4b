/*
 * Each frame the object turns toward a point at its own x, so it always faces toward z −10000
 * without turning sideways.
 */
using System;
using UnityEngine;

[Serializable]
public partial class barraVida : MonoBehaviour
{
	public Transform punto;
	private Vector3 camaraPos;

	public barraVida()
	{
		camaraPos = new Vector3(100, 3.17884f, -10000);
	}

	public virtual void Update()
	{
		camaraPos.x = transform.position.x;
		transform.LookAt(camaraPos);
	}
}
