/*
 * Runs a scripted battle between the direct children of the jugadore and enemigo groups. Every
 * frame, each living side member is pointed at the nearest living member of the other side through
 * a ColocarObjetivo message. Once every player child has vida at or below zero, the mission
 * counter is advanced and saved, and the destino scene loads after two seconds. The characters
 * arrays are index-aligned with the Transform arrays built in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animacionInteligencia : MonoBehaviour
{
    public GameObject jugadore;
    public GameObject enemigo;
    public string destino = "selector";
    public AudioClip sonido;
    private Transform[] jugadores;
    private Transform[] enemigos;
    private bool acabarAnimacion;
    private characters[] propiedadesPla;
    private characters[] propiedadesEne;
    public virtual void Start (){
        // Only direct children count as combatants, so nested objects under a child are never
        // targeted.
        jugadores = contarSubOjects ( jugadore);
        enemigos = contarSubOjects ( enemigo);
        propiedadesPla = new characters[jugadores.Length];
        propiedadesEne = new characters[enemigos.Length];

        for ( var i = 0; i < propiedadesPla.Length; i++)
            propiedadesPla[i] = ( characters) jugadores[i].GetComponent ( typeof(characters));

       for ( var i = 0; i < propiedadesEne.Length; i++)
            propiedadesEne[i] = ( characters) enemigos[i].GetComponent ( typeof(characters));

        // sonido de la animacion
        AudioSource.PlayClipAtPoint ( sonido, transform.position );
    }
    /// <summary>
    /// GetComponentsInChildren returns the root and every descendant. The loop keeps only
    /// Transforms whose parent is the root. For a root with child A, which has its own child B, the
    /// result is [A].
    /// </summary>
    public virtual Transform[] contarSubOjects ( GameObject objeto){
        Component[] children = objeto.GetComponentsInChildren(typeof(Transform));
        int numChildren = children.Length;

        Transform child = null;

        Transform parent = objeto.transform;
        
        Transform[] temp = new Transform[numChildren];
        int count = 0;
        
        for (int iChild = 0; iChild < numChildren; iChild++)
        {
            child = children[iChild] as Transform;
            
            if(child == parent) continue;
            if(child.parent != parent) continue;
            
            temp[count] = child;
            count++;
        }
        
        Transform[] children2 = new Transform[count];
        System.Array.Copy(temp, children2, count);
        
        return children2;
    }

    /// <summary>
    /// Returns the index of the nearest prey with vida above zero, or 10000 when none qualifies.
    /// Since comp starts at 1000000, prey at that distance or farther are never chosen.
    /// </summary>
    public virtual int distanciasPlayer ( Transform[] presas, Transform cazador, characters[] propiedadesPresa){
        float comp = 1000000;
        float distancia =1000000;
        int presaEncontradaNum = 10000;
        for ( int i =0; i < presas.Length; i++ ){
            if ( presas[i] != null && propiedadesPresa[i].vida >0){
                distancia = Vector3.Distance(presas[i].gameObject.transform.position, cazador.position);
                if ( comp > distancia){
                    comp = distancia;
                    presaEncontradaNum = i;
                }
            }
        }
        return presaEncontradaNum;
    }

    public virtual void distanciasEnemigos ( Transform[] cazador, Transform[] objetivo, characters[] propiedades, characters[] propiedadesPresa){
        for ( int i = 0; i < cazador.Length; i++)
            if ( cazador[i] != null){
                // The hunter's first posicionDisparo point is measured, not its root Transform, so
                // every character needs at least one entry there.
                int numpresa = distanciasPlayer ( objetivo, propiedades[i].posicionDisparo[0], propiedadesPresa);
                // The message is sent only when the nearest target differs from the current
                // objetivo, which avoids resending it every frame. Both branches send the same
                // message.
                if ( numpresa != 10000 &&  propiedades[i].objetivo != objetivo[numpresa].transform)
                    if ( propiedades[i].IA == control.NPC)
                        cazador[i].SendMessage("ColocarObjetivo",objetivo[numpresa].transform, SendMessageOptions.DontRequireReceiver);
					else {
					    cazador[i].SendMessage("ColocarObjetivo",objetivo[numpresa].transform, SendMessageOptions.DontRequireReceiver);
                        // somos amigos
                    }
            }
    }

    public virtual IEnumerator  cargarNivel (){
        // The flag is set before the two-second wait, so it is already true while the animation
        // finishes.
        controlMisiones.inicio = true;
        yield return new WaitForSeconds (2f);

        Application.LoadLevel (destino);
    }

    /// <summary>
    /// Only player deaths are counted, so defeating the enemies never ends the scene.
    /// </summary>
    public virtual void contarMuertos (){
        int muertos = 0;
        for ( int i = 0; i < jugadores.Length; i++)
            if ( propiedadesPla[i].vida <=  0)
                muertos ++;

        if ( muertos == jugadores.Length)
        {
            // Setting this stops Update from calling here again, so the mission increments and the
            // level load start only once.
            acabarAnimacion = true;

            areaPropiedades.mision +=1;
            areaPropiedades.grabarMision ( areaPropiedades.mision);


            StartCoroutine ( cargarNivel());
        }
    }




    public virtual void Update (){
        distanciasEnemigos ( enemigos, jugadores, propiedadesEne, propiedadesPla);
        // Both directions run every frame, so players also retarget the nearest living enemy.
        distanciasEnemigos ( jugadores, enemigos, propiedadesPla, propiedadesEne);
        if ( !acabarAnimacion)
            contarMuertos ();


    }
}
