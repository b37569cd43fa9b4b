/*
 * Spawns cantidad copies of particula at random direct children of this object. crearPArticulas,
 * run as a coroutine, first rebuilds posicion from those children. It then gives each copy a
 * random uniform scale between 0.6 and 1.5, parents it here, and sends it posFinal with 5.
 */
using System;
using System.Collections; 

[Serializable]
public partial class particles2D : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject particula;
    public UnityEngine.Transform[] posicion;
    public int cantidad = 10;
    public virtual IEnumerator crearPArticulas() {
        contarSubOjects(this.gameObject);
        for(int i = 0; i < cantidad; i++) {
                // The integer overload excludes the upper bound, so random is an index into
                // posicion.
                int random = UnityEngine.Random.Range(0, posicion.Length);
                UnityEngine.GameObject nuevaParticula = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(particula, posicion[random].position, posicion[random].rotation);
                float escala = UnityEngine.Random.Range(0.6f, 1.5f);
                nuevaParticula.transform.localScale = new UnityEngine.Vector3(escala, escala, escala);
                // The copies become direct children here, so a later call counts them as spawn
                // points too.
                nuevaParticula.transform.parent = this.transform;
                // DontRequireReceiver makes a copy without a posFinal handler raise no error.
                nuevaParticula.SendMessage("posFinal", 5, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        // The wait comes after every copy is spawned, so it only delays the end of the coroutine.
        yield return new UnityEngine.WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Keeps only direct children; GetComponentsInChildren also returns the object itself and
    /// deeper descendants. The array is sized for all of them, then trimmed to the entries found.
    /// </summary>
    public virtual void contarSubOjects(UnityEngine.GameObject objeto) {
        UnityEngine.Component[] transformaciones = objeto.GetComponentsInChildren(typeof(UnityEngine.Transform));
        int numero = transformaciones.Length;
        UnityEngine.Transform hija;
        UnityEngine.Transform padre = objeto.transform;
        UnityEngine.Transform[] hijas = new UnityEngine.Transform[numero];
        int cantidad = 0;
        for(int i = 0; i < numero; i++) {
            hija = transformaciones[i] as UnityEngine.Transform;
            if(hija == padre) continue;
            // Grandchildren and deeper descendants fail this test and are skipped.
            if(hija.parent != padre) continue;
            hijas[cantidad] = hija;
            cantidad++;
        }
        posicion = new UnityEngine.Transform[cantidad];
        // Copies only the filled entries, so posicion holds exactly the direct children found.
        Array.Copy(hijas,posicion,cantidad);
    }
}
