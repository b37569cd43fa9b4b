/*
 * Coroutine that switches on emission of this object's ParticleSystem, waits one second, then
 * switches it off again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class acidoEmiter : MonoBehaviour
{
	public acidoEmiter()
	{
	}
	
	public virtual IEnumerator prenderParticulas ()
	{
		ParticleSystem particulas = (ParticleSystem)this.GetComponent(typeof(ParticleSystem));
		particulas.enableEmission = true;
		yield return new WaitForSeconds(1);
		particulas.enableEmission = false;
	}
}
