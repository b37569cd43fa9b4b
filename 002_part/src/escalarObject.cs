/*
 * Changes an object's size each frame at velocidad units per second. A 3D object's local scale
 * grows or shrinks equally on all axes, depending on crecer. In 2D mode, a GUITexture's inset
 * widens instead.
 */
using UnityEngine;

[System.Serializable]
public class escalarObject : MonoBehaviour {
	public double velocidad = 0.5f;
	public bool autodestruir = true;
  public bool objeto2D;
  public bool crecer;
  public float tiempoaDEstruir = 1;

	void Start () {
    // The object is destroyed tiempoaDEstruir seconds after Start.
    if(autodestruir)Destroy(gameObject , tiempoaDEstruir);
	}

	void Update () {
    if(!objeto2D)
    {
      if(crecer)
        transform.localScale += new Vector3((float)(velocidad * Time.deltaTime), (float)(velocidad * Time.deltaTime), (float)(velocidad * Time.deltaTime));
      else
        transform.localScale -= new Vector3((float)(velocidad * Time.deltaTime), (float)(velocidad * Time.deltaTime), (float)(velocidad * Time.deltaTime));
    }
    else
    {
      Rect inset = guiTexture.pixelInset;
      // Only the width changes here, and it always grows, whatever crecer is.
      inset.width = (float)(inset.width + velocidad * Time.deltaTime);
      guiTexture.pixelInset = inset;
    }
	}
}
