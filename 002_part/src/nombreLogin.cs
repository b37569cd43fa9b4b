/*
 * Sets this object's sprite-font text to a greeting with the stored player name, or a
 * not-logged-in message, then rebuilds its mesh.
 */
using UnityEngine;

[System.Serializable]
public class nombreLogin : MonoBehaviour
{
private exSpriteFont ex2d;

public void Start()
{
ex2d = (exSpriteFont)this.gameObject.GetComponent(typeof(exSpriteFont));
if(areaPropiedades.nombre != "" && areaPropiedades.nombre != null)
{ex2d.text = "wellcome " + areaPropiedades.nombre;}
else
{ex2d.text = "No loged";}
ex2d.ForceUpdateMesh(ex2d.meshFilter.mesh);
}
}
