/*
 * Keeps the camera at a fixed offset from the target in the shared target array chosen by
 * areaPropiedades.selector. If that slot is empty it follows posicionPlayer1 instead. When the
 * selector moves to a filled slot, the camera glides toward the new target for half a second
 * before snapping to it again. desactivarCamara freezes it.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class camaraSeguir : MonoBehaviour
{
public float velocidad=10;
public float posicionX;
public float posicionY;
public float posicionZ;
/// <summary>
/// A static array shared by every instance, so selector values must be 0 or 1.
/// </summary>
public static Transform[] target = new  Transform[2];
public Transform posicionPlayer1;
private Vector3 posicion;
public static bool cambiandoCamaras;
private bool desactivar;
private int selc;
public void Start() {
	cambiandoCamaras=false;
	selc = areaPropiedades.selector;
}

/// <summary>
/// Clears the shared flag after 0.5 s. From then on the camera snaps to the target each frame.
/// </summary>
public IEnumerator esperarParaCambiar() {
yield return new WaitForSeconds(0.5f);
cambiandoCamaras=false;
}
public void desactivarCamara(bool act) {
desactivar=act;
}

public void Update() {
if(!desactivar){

	Vector3 posicion_;

if(!cambiandoCamaras){
if(target[selc]!=null){
posicion = target[selc].position;
posicion_ = new Vector3(posicion.x+posicionX, posicion.y+posicionY, posicion.z+posicionZ);
transform.position=posicion_;
}else{
// If posicionPlayer1 is also null, posicion keeps its last value and the camera stays where it is.
if(posicionPlayer1!=null)posicion = posicionPlayer1.position;
posicion_ = new Vector3(posicion.x+posicionX, posicion.y+posicionY, posicion.z+posicionZ);
transform.position=posicion_;
}
}else{
if(target[selc]!=null)posicion = target[selc].position;
posicion_ = new Vector3(posicion.x+posicionX, posicion.y+posicionY, posicion.z+posicionZ);
// The camera moves at most 30 units per second toward the new offset position.
transform.position=Vector3.MoveTowards(transform.position, posicion_, 30*Time.deltaTime);
}

// The switch happens only when the newly selected slot holds a target, so selecting an empty slot
// keeps following the old one.
if(selc!=areaPropiedades.selector && target[areaPropiedades.selector]!=null){
	cambiandoCamaras=true;
	selc = areaPropiedades.selector;
	StartCoroutine(esperarParaCambiar());
}

}

}

}
