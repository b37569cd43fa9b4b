/*
 * Destroys the GameObject assigned to point when desaparecer is called.
 */
using UnityEngine;

[System.Serializable]
public class desaparecerPunto : MonoBehaviour
{
	public GameObject point;
	public desaparecerPunto()
	{
		
	}
	public virtual void Start ()
	{
	}
	
	public virtual void desaparecer ()
	{
		Destroy(point);
	}
}
