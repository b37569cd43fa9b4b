/*
 * Sets Spanish when the button id is exactly "Spanish" and English for any other id, then loads
 * escena. Once webplayer.navegadorWeb is set, escena becomes "Loading".
 */
using System;
[Serializable]
public class LanguageSelector : UnityEngine.MonoBehaviour 
{
    public string escena;

    public LanguageSelector() { escena = "logo";  }
    public void OnButton(OnMouseEvents mouseEvent)
    {
        if (webplayer.navegadorWeb) escena = "Loading";
        if (mouseEvent.id.Equals("Spanish"))
        {
			LanguageControl.SetLanguage(UnityEngine.SystemLanguage.Spanish);
            UnityEngine.Application.LoadLevel(escena);
        }
        else
        {
			LanguageControl.SetLanguage(UnityEngine.SystemLanguage.English);
            UnityEngine.Application.LoadLevel(escena);
        }
    }
}
