/*
 * Keeps a ParticleSystem's emission off until encender(time) is called, then holds it on for that
 * many seconds, checking every 0.1 seconds, and turns it off again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class particulaEncenrTime : MonoBehaviour
{

	private ParticleSystem propiedades;
	private float tiempo;
	 
	public virtual void Awake()
	{
		propiedades=(ParticleSystem)this.gameObject.GetComponent(typeof(ParticleSystem));
		propiedades.enableEmission=false;
	}

	public virtual void encender(float time)
	{
		tiempo=time+Time.time;
		StartCoroutine(prendiendo());
	}
	
	public virtual IEnumerator prendiendo()
	{
		while(tiempo>Time.time){
			propiedades.enableEmission=true;
			yield return new WaitForSeconds(0.1f);
		}
		propiedades.enableEmission=false;
		
	}

}
