/*
 * Hides a banner on start; soltarObjeto waits one second, then unparents objeto at its current
 * world position and turns on its gravity.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bo : MonoBehaviour
{
 
	public  GameObject objeto;

	public virtual void Start()
	{
		BannerControl.Hide();
	}

	public virtual IEnumerator soltarObjeto()
	{
	  Rigidbody fisica=(Rigidbody)objeto.GetComponent(typeof(Rigidbody));
		yield return new WaitForSeconds(1.0f);
		Vector3 posicion=objeto.transform.position;
		objeto.transform.parent=null;
		objeto.transform.position=posicion;
		fisica.useGravity=true;
	}

}
