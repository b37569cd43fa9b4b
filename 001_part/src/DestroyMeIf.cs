/*
 * Destroys its own GameObject in Awake when the android inspector flag is set, whatever platform
 * is running.
 */
using System;
[Serializable]
public class DestroyMeIf : UnityEngine.MonoBehaviour 
{
    public bool iOS;
    public bool android;

    public DestroyMeIf() {}
    public void Awake()
    {
        if (android) Destroy(this.gameObject);
    }
}
