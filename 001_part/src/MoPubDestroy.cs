/*
 * Destroys its own GameObject in Awake unless Publisher.disabled is true, so the object remains
 * only in that mode.
 */
using System;
[Serializable]
public class MoPubDestroy : UnityEngine.MonoBehaviour 
{
    public MoPubDestroy() {}
    public void Awake()
    {
        if (!Publisher.disabled) Destroy(this.gameObject);
    }
}
