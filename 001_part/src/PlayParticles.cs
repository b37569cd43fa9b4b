/*
 * Waits delay seconds after Start, plays the first ParticleSystem found on this object or its
 * children, then disables itself so Update stops polling.
 */
using UnityEngine;

[System.Serializable]
public class PlayParticles : MonoBehaviour
{
    public int delay = 42;
    private ParticleSystem particle;
    private float timer;

    public virtual void Start ()
    {
        particle = (ParticleSystem) GetComponentInChildren ( typeof(ParticleSystem));
        timer = Time.time + delay;
    }
    public virtual void Update (){
        if(Time.time > timer)
        {
            particle.Play();
            enabled = false;
        }
    }
}
