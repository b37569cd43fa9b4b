/*
 * Shows a message popup with two option buttons or a single button. It hides the plataformas
 * object while open and carries out a stored action when a button reports ok or yes. The static
 * popUP lets other scripts call ActualizarPopUP once Start has run.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PopUp : MonoBehaviour
{
    public AudioClip touchSound;
    public GameObject popup_;
    public GameObject mensaje_;
    public String accion;
    private exSpriteFont texto;

    public GameObject op1;
    public GameObject op2;
    public GameObject op3;

    [NonSerialized]
    public static PopUp popUP;
	
    public virtual void Start (){
        texto = (exSpriteFont) mensaje_.GetComponent( typeof(exSpriteFont));
        popUP = (PopUp) gameObject.GetComponent ( typeof(PopUp));
        // Starts hidden, so ActualizarPopUP is the only path that shows it.
        popup_.SetActive ( false);

    }

    public virtual void ActualizarPopUP ( string text_, bool opciones, string accion_ ){

        // APAGAR PLATAFORMAS

        GameObject plat = GameObject.Find("plataformas");
        // Sends false to switch platform objects off while the popup is open. ApagarPopUP sends
        // true to turn them back on.
        if ( plat != null)
            plat.SendMessage( "apagarObjetos", false);

        // FIN

        popup_.SetActive ( true);
        texto.text = text_;
        // Either the pair op1/op2 or op3 alone is shown, never both.
        if (opciones)
        {
            op1.SetActive(true);
            op2.SetActive(true);
            op3.SetActive(false);
        }
        else
        {
            op1.SetActive(false);
            op2.SetActive(false);
            op3.SetActive(true);
        }
       
        // Stored for realizarAccion, which acts only on button input and reads whatever action was
        // set last.
        accion = accion_;
    }

    public virtual void ApagarPopUP(){
        popup_.SetActive ( false);
        GameObject plat = GameObject.Find("plataformas");
        if ( plat != null)
            plat.SendMessage( "apagarObjetos", true);
    }

    private void realizarAccion(){
        Debug.Log( accion);
    // Only these two values load a scene. Any other action is just logged, and the popup stays
    // open.
    if ( accion == "pasarDias")
            Application.LoadLevel ( "time");
    else if ( accion == "pasarDias2")
        Application.LoadLevel ( "time2");
    }

    private void  OnButton ( OnMouseEvents mouseEvent) {
        AudioSource.PlayClipAtPoint ( touchSound, transform.position);
        // Ids are lowercased, so "OK" and "ok" match alike. Ids other than ok, yes and no do
        // nothing beyond the touch sound.
        String button = mouseEvent.id.ToLower();
        switch ( button){
            case "ok":
            realizarAccion();
            break;
            case "yes":
            realizarAccion();
            break;
            case "no":
            ApagarPopUP();
            break;
        }
    }
}
