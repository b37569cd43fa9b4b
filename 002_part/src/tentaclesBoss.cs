/*
 * Detaches the tentacles and drops them to ground height. After 1.5 s it sends three ground-level
 * positions upward through tentaculosBoss. After another 1.5 s it plays the death animation and
 * destroys both objects 1.5 s later.
 */
using UnityEngine;
using System.Collections;

//-- Tentaculos -//
[System.Serializable]
public class tentaclesBoss : MonoBehaviour{

public Transform tentaculos;
public Transform[] posiciones;

private Vector3 posFinal;

public IEnumerator Start(){
this.BroadcastMessage("cambiaranimacion","emerger");
tentaculos.parent = null;

yield return new WaitForSeconds(0.2f);
Vector3 posicion = tentaculos.position;
posicion.y = 0;
tentaculos.position = posicion;

StartCoroutine(desaparecer());}

public IEnumerator desaparecer(){yield return new WaitForSeconds (1.5f);
Vector3[] pos = new Vector3[posiciones.Length];

// Only the first three posiciones are copied, so at least three are needed; any further entries
// stay at the zero vector.
pos[0] = posiciones[0].position;
pos[1] = posiciones[1].position;
pos[2] = posiciones[2].position;
pos[0].y = 0;
pos[1].y = 0;
pos[2].y = 0;
this.SendMessageUpwards("tentaculosBoss",pos);

yield return new WaitForSeconds(1.5f);
tentaculos.BroadcastMessage("cambiaranimacion","muerte");
Destroy(tentaculos.gameObject,1.5f);
Destroy(this.gameObject,1.5f);
}
}
