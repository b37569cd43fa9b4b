/*
 * On each left mouse press, casts a ray from the main camera through the cursor. On a hit, it
 * moves this object above the hit point, offset 100 units along x, and launches a copy of cw from
 * there toward the point.
 */
using System;
using UnityEngine;

[Serializable]
public class meteoro : MonoBehaviour {
	public GameObject cw;
	private Ray ray;
	private RaycastHit selected;
	private int layerMask;
	public meteoro()
	{
		layerMask = -257;
	}

	public virtual void Start()
	{
	}

	public virtual void presionandoEnPantalla()
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out selected, Mathf.Infinity))
		{
			// The int cast truncates toward zero, so a height of 3.7 becomes 3.
			int alturaOriginal = (int) transform.position.y;
			transform.position = selected.point;
			GameObject proyectil;
			Vector3 posicion = transform.position;
			posicion.y = alturaOriginal;
			transform.position = posicion;
			float nuevaX = transform.position.x + 100;
			posicion = transform.position;
			posicion.x = nuevaX;
			transform.position = posicion;
			proyectil = (GameObject) Instantiate(cw, transform.position, Quaternion.identity);
			proyectil.transform.LookAt(selected.point);
			// LookAt turned the projectile's local z toward the hit point, so this force pushes it
			// there.
			proyectil.rigidbody.AddRelativeForce(0f, 0f, 6000f);
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			presionandoEnPantalla();
		}
	}
}
