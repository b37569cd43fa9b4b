/*
 * Runs a menu screen. Start shows the banner, asks for a fullscreen ad when an object named
 * "Revmob" exists, refreshes portraits and play buttons after a short wait when menuSelect is set,
 * and saves totals in the web build. OnButton lower-cases the button id and switches on it to load
 * scenes, open the exit popup, or forward dialogue and exit messages to this object or to mision.
 * Play is allowed only when the characters at posicionActual[0] and [1] both have life above 0 and
 * a bloqueos value of 1. Tab, Space and Enter reach the same handlers as the buttons.
 */
using System;
[Serializable]
public class MenuControl : UnityEngine.MonoBehaviour 
{
    public UnityEngine.AudioClip touchSound;
    public UnityEngine.Transform posicion;
    public bool menuSelect;
    public UnityEngine.GameObject mision;
    public bool cambiarPersonajesActivo;
    public MenuControl() {
        menuSelect = true;
        cambiarPersonajesActivo = true;
    }
    public System.Collections.IEnumerator Start()
    {
        BannerControl.Show();
        UnityEngine.GameObject Revmob = UnityEngine.GameObject.Find("Revmob");
        if (Revmob != null) RevMobSampleAppJavaScript.RevMobControl.showFullscreen();
        if (menuSelect) {
            // Pushes actualizar to after the first frame rather than running it inside Start
            // itself.
            yield return new UnityEngine.WaitForSeconds(0.01f);
            actualizar();
        }
        if (webplayer.navegadorWeb) webplayer.web.grabarTotal();
    }
    public void actualizar()
    {
        this.gameObject.SendMessage("actualizarPortaretratos", areaPropiedades.selector, UnityEngine.SendMessageOptions.DontRequireReceiver);
        // BroadcastMessage reaches this object and all its children, so every component with an
        // activar method learns whether play is allowed.
        if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] > 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] > 0 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[0]] == 1 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[1]] == 1) gameObject.BroadcastMessage("activar", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
        else gameObject.BroadcastMessage("activar", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Callback for the exit popup; the application quits only when success is true.
    /// </summary>
    public void exitSuccess(bool success) { if (success) UnityEngine.Application.Quit(); }
    /// <summary>
    /// Toggles areaPropiedades.selector between 0 and 1, treating any non-zero value as 1. Outside
    /// menuSelect mode it switches only when playerTotal exceeds 1 and the character in the other
    /// slot is alive. The portrait message carries the value read before the toggle, so going from
    /// 0 to 1 sends 0.
    /// </summary>
    public void cambiarPersonajesFunt()
    {
        if (cambiarPersonajesActivo)
        {
            int selector = areaPropiedades.selector;
            if (menuSelect == true)
            {
                if (selector == 0) areaPropiedades.selector = 1;
                else areaPropiedades.selector = 0;
                this.gameObject.SendMessage("actualizarPortaretratos", selector, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                if (inteligeniaNPC.playerTotal > 1)
                {
                    int onum;
					if (selector == 0) onum = 1;
                    else onum = 0;
                    if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[onum]] > 0)
                    {
                        if (selector == 0) areaPropiedades.selector = 1;
                        else areaPropiedades.selector = 0;
                        this.gameObject.SendMessage("actualizarPortaretratos", selector, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
    public void siguiente() => mision.SendMessageUpwards("pedirDialogos",UnityEngine.SendMessageOptions.DontRequireReceiver);
    public void Update()
    {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Tab)) cambiarPersonajesFunt();
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadEnter) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return)) siguiente();
    }
    /// <summary>
    /// The touch sound plays before the switch, so it sounds even for ids with no case. Ids are
    /// lower-cased first, so "Rate" matches "rate".
    /// </summary>
    public void OnButton(OnMouseEvents mouseEvent)
    {
        UnityEngine.AudioSource.PlayClipAtPoint(touchSound, posicion.position);
        string type = mouseEvent.id.ToLower();
        switch (type)
        {
            case "rate":
                UnityEngine.Application.OpenURL("http://play.google.com/store/apps/details?id=com.Valdavia.Capelord");

                break;
            case "more":
                UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.valdavia.angrywolves");
                break;
            case "exitgame":
                // The popup is shown and its callback decides whether to quit; the interstitial
                // request runs right after, without waiting for an answer.
                PopUpControlGUI.Show("Exit?", exitSuccess);
                if (Publisher.disabled) InterstitialControl.ShowAd();
				else
					if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
						AdunionUnityIns.Instance.ShowFullScreenAdCs("gameexit");

				break;
            case "tienda":
                UnityEngine.Application.LoadLevel("tienda");
                break;
            case "selector":
                // The scene name is built from the slot: slot 1 loads episodio1.
                UnityEngine.Application.LoadLevel("episodio" + areaPropiedades.slot);
                break;
            case "mapa1":
                // Loads mapa1 only when the same gate as actualizar passes; otherwise the press
                // does nothing.
                if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] > 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] > 0 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[0]] == 1 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[1]] == 1) UnityEngine.Application.LoadLevel("mapa1");
                break;
            case "cambiarpersonaje":
                cambiarPersonajesFunt();
                break;
            case "salir":
                // salir bubbles up from this object, while salir2 is sent directly to the mision
                // object.
                this.gameObject.SendMessageUpwards("esperarParaSalir", UnityEngine.SendMessageOptions.DontRequireReceiver);
                break;
            case "salir2":
                this.mision.SendMessage("esperarParaSalir",UnityEngine.SendMessageOptions.DontRequireReceiver);
                break;
            case "sgte":
                siguiente();
                break;
            case "verdialogos":
                this.mision.SendMessageUpwards("verdialogos", false,UnityEngine.SendMessageOptions.DontRequireReceiver);
                break;
            case "next":
                this.gameObject.SendMessageUpwards("verdialogos", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                break;
            case "menu":
                UnityEngine.Application.LoadLevel("menu");
                break;
            case "creditos":
                UnityEngine.Application.LoadLevel("creditos");
                break;
			case "time":
	            PopUp.popUP.ActualizarPopUP("you want to\nspend a day?", true, "pasarDias");
				break;
        }
    }
}
