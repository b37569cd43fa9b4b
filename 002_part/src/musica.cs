/*
 * Plays tracks with PlayClipAtPoint, which creates a temporary object named "One shot audio".
 * colocarMusica is a coroutine: it destroys the first object found with that name and plays
 * musicas[id]. With noDestruir set, it waits one second, then marks the new object to survive
 * scene loads.
 */
using System;
using System.Collections;

[Serializable]
public partial class musica : UnityEngine.MonoBehaviour {
    public UnityEngine.AudioClip[] musicas;
    public UnityEngine.Transform posicion;
    public bool noDestruir;
    public virtual void Start() {
        UnityEngine.AudioSource.PlayClipAtPoint(musicas[0], posicion.position);
    }

    public virtual IEnumerator colocarMusica(int id) {
        // Find returns only the first match, so only one earlier track is removed.
        UnityEngine.GameObject antiguo = UnityEngine.GameObject.Find("One shot audio");
        UnityEngine.Object.Destroy(antiguo);
        UnityEngine.AudioSource.PlayClipAtPoint(musicas[id], posicion.position);
        if(noDestruir) {
            yield return new UnityEngine.WaitForSeconds(1);
            UnityEngine.GameObject nuevo = UnityEngine.GameObject.Find("One shot audio");
            UnityEngine.Object.DontDestroyOnLoad(nuevo);
        }
    }
}
