/*
 * Turns vista to face objetivo horizontally, and snaps rotacion to correccion's rotation while
 * objetivo lies within 60 degrees of this object's forward direction.
 */
using UnityEngine;

[System.Serializable]
public class animacionTest : MonoBehaviour
{
    public Transform rotacion;
    public Transform vista;
    public Transform correccion;
    public Transform objetivo;

    public virtual void Start (){}

    public virtual void Update (){
        Vector3 relativePos = objetivo.position;
        // Using vista's own height makes LookAt turn vista only around the vertical axis.
        relativePos.y = vista.position.y;
        vista.LookAt( relativePos );

        
        Vector3 distBase = objetivo.position - transform.position;
        Vector3 VectorForward = transform.forward;
        var anguloDistancia = Vector3.Angle ( distBase, VectorForward);

        // Angle is unsigned, so targets 59 degrees to either side both trigger the snap.
        if ( anguloDistancia < 60)
            rotacion.transform.rotation = correccion.rotation;

    }
}
