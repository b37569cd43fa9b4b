/*
 * Turns an upward mouse drag on this object into subirLVL and actualizar messages sent up the
 * hierarchy.
 */
using UnityEngine;

public class uPAr : MonoBehaviour {
private int id;
private int estado=0;
private int posicion1=0;
private int posicion2=0;
public float diferenciaMin = 1;

// Use this for initialization
void Start () {

}

public virtual void OnMouseDown () {
if (estado == 0){
posicion1 = (int)Input.mousePosition.y;
estado = 1;}
}

public virtual void OnMouseUp (){
if (estado == 1){
posicion2 = (int)Input.mousePosition.y;
Debug.Log(posicion1 + " , " + posicion2);
float diferencia;
// Only upward drags count. For example, a press at y 100 and release at 150 gives a difference of
// 50, which passes the default minimum of 1.
if( posicion2 > posicion1)
{
diferencia = posicion2 - posicion1;
Debug.Log(diferencia);
	if(diferencia > diferenciaMin)
	{
	this.SendMessageUpwards("subirLVL",SendMessageOptions.DontRequireReceiver);	
	this.SendMessageUpwards("actualizar",SendMessageOptions.DontRequireReceiver);
	}
}
estado = 0; 
} 
}

public virtual void ponerID (int id_){
id = id_;
}
}
