using UnityEngine;

//-- Texturas aleatorias para cambiar el aspecto de las rocas en mina -//
[System.Serializable]
[ExecuteInEditMode]
public class texturesRandom : MonoBehaviour
{
public Texture[] texturas;
public GameObject[] objetos;

public bool actualizar;
public Material material;

public bool soloRotarScalar = false;

public void Update () {
if(actualizar){
int a = texturas.Length;
int b;

// The children list is rebuilt every pass, so anything set in the inspector for objetos is
// replaced.
contarSubOjects();
b = objetos.Length;

Vector3 posTrans;

for (int i =0; i < b; i++)
{ if(!soloRotarScalar)objetos[i].renderer.material = material;}// Aplica material base a todos los objetos a trabajar

for (int i =0; i < b; i++)
{
// Only the Y rotation is randomised, 0 to 359 degrees.
int r = Random.Range(0,360);
posTrans = objetos[i].transform.localEulerAngles;
posTrans.y = r;
objetos[i].transform.localEulerAngles = posTrans;//Modifica la rotacion del objeto

if(!soloRotarScalar) objetos[i].renderer.material.mainTexture = texturas[Random.Range(0,a)];//Asigna una textura random

// Scale is truncated to an int and randomised uniformly on all axes; a 1.8 scale becomes between 1
// and 1.5.
int s = (int)objetos[i].transform.localScale.x;
float newScalar = Random.Range((float)s, s+0.5f);//Genera un nuevo escualar aleatorio de los axies

posTrans = objetos[i].transform.localScale;
posTrans.x = newScalar;
objetos[i].transform.localScale = posTrans;

posTrans = objetos[i].transform.localScale;
posTrans.y = newScalar;
objetos[i].transform.localScale = posTrans;

posTrans = objetos[i].transform.localScale;
posTrans.z = newScalar;
objetos[i].transform.localScale = posTrans;}

// Resetting the flag makes each tick of actualizar one randomisation, even in edit mode.
actualizar = false;
}
}


public void contarSubOjects()
{ //-- Genera un array con los GameObject que son hijos del que tenga este script como componente -//
Component[] children = this.GetComponentsInChildren( typeof (Transform) );
int cant = children.Length;
Transform child = null;
Transform daddyTransform = this.transform;
  
GameObject[] tempnewObjs = new GameObject[cant];
int cantnewObjs = 0;
    // Only direct children are kept; the object itself and deeper descendants are skipped.
    for( int k = 0; k < cant; ++k ) //remove the counting of the father object
    {    child = children[k] as Transform;
        if( child == daddyTransform ) //it would remove from the array all GameObjects that don't have the script as parent
            continue;
        if( child.parent != daddyTransform )
            continue;
        tempnewObjs[cantnewObjs] = child.gameObject;
        ++cantnewObjs;
    }
    objetos = new GameObject[cantnewObjs];
    System.Array.Copy( tempnewObjs, objetos, cantnewObjs );    //puts all objects into array
}
}
