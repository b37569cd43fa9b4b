/*
 * Opens and closes a book with one animation clip whose forward play runs from open to closed.
 * Closing plays the clip forward from time 0. Opening plays it backward from the end at −speed.
 * Awake sets the starting pose from open.
 */
using System;

[Serializable]
public partial class libroScript : UnityEngine.MonoBehaviour {
    public UnityEngine.AnimationClip animacion;
    public float speed = 0.3f;
    public bool open = false;
    public virtual void Awake() {
        if(!open) {
            // Starting at the end with positive speed holds the last frame, which is the closed
            // pose.
            this.animation[animacion.name].time = this.animation[animacion.name].length;
            this.animation[animacion.name].speed = speed;
            this.gameObject.animation.Play(animacion.name);
        }
        else {
            // Stopped at time 0, the clip rests on its first frame, the open pose.
            this.animation[animacion.name].time = 0;
            this.animation[animacion.name].speed = speed;
            this.gameObject.animation.Stop(animacion.name);
        }
    }

    public virtual void cerrarLibro() {
        this.animation[animacion.name].time = 0;
        this.animation[animacion.name].speed = speed;
        this.gameObject.animation.Play(animacion.name);
    }
    public virtual void habrirLibro() {
        this.animation[animacion.name].time = this.animation[animacion.name].length;
        // The negative speed runs the clip from the closed pose back to the open pose.
        this.animation[animacion.name].speed = -speed;
        this.gameObject.animation.Play(animacion.name);
    }
}
