/*
 * Switches the texture on one material of the renderer to a page from hojas. With efectoApagado
 * set, cambiarHojas starts a fade. Update lowers the material alpha until it drops below 0.1,
 * swaps in the page, then raises the alpha until it passes 0.7 and stops. Without the effect, the
 * texture is swapped at once.
 */
using System;

[Serializable]
public partial class libroHojas : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture2D[] hojas;
    /// <summary>
    /// This is the alpha change per second, so at 0.2 a drop of 0.6 takes 3 seconds.
    /// </summary>
    public float duration = 0.2f;
    public int material = 1;
    public bool efectoApagado = true;
    private int actual = 0;
    private bool cambiarPagina = false;
    /// <summary>
    /// Holds the fade phase; it always returns to "apagando" when a fade ends.
    /// </summary>
    private string estado = "apagando";
    public virtual void Start() {
        this.gameObject.renderer.materials[material].mainTexture = hojas[actual];
    }

    public virtual void Update() {
        if(cambiarPagina) {
            switch(estado) {
                case "apagando":
                    UnityEngine.Color colorApagando = this.renderer.materials[material].color;
                    colorApagando.a -= duration * UnityEngine.Time.deltaTime;
                    this.renderer.materials[material].color = colorApagando;
                    if(this.renderer.materials[material].color.a < 0.1f) {
                        this.gameObject.renderer.materials[material].mainTexture = hojas[actual];
                        // The page is swapped while the material is nearly invisible.
                        estado = "prendiendo";
                    }
                    break;
                case "prendiendo":
                    UnityEngine.Color colorPrendiendo = this.renderer.materials[material].color;
                    colorPrendiendo.a += duration * UnityEngine.Time.deltaTime;
                    this.renderer.materials[material].color = colorPrendiendo;
                    if(this.renderer.materials[material].color.a > 0.7f) {
                        estado = "apagando";
                        // The fade ends just above 0.7 rather than at 1, and the next fade starts
                        // from that level.
                        cambiarPagina = false;
                    }
                    break;
                    }
        }
    }
    /// <summary>
    /// id indexes hojas; a call made during a fade only changes which page is shown.
    /// </summary>
    public virtual void cambiarHojas(int id) {
        actual = id;
        if(efectoApagado) cambiarPagina = true;
        else  this.gameObject.renderer.materials[material].mainTexture = hojas[actual];
    }
}
