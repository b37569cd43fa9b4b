/*
 * Shows the banner through BannerControl as soon as this object awakes.
 */
using System;
[Serializable]
public class Letang : UnityEngine.MonoBehaviour 
{
    public Letang() {}
    public void Awake() => BannerControl.Show();
}
