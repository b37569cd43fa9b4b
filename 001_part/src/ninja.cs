/*
 * Plays the animation clip named by anim on this object's Animation component.
 */
using System;
[Serializable]
public class ninja : UnityEngine.MonoBehaviour 
{
    public ninja() {}
	public void PlayAnimationClip(	string anim) => animation.Play(anim);
}
