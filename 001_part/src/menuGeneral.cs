/*
 * Receives the menu message that button sends upward. The string becomes a scene load, a slot
 * change, a dialogue message to the plataformas object, or a day-skip popup. Scene loads go
 * through cargarNivel, which sets cambiarArea and then waits half a second. While cambiarArea is
 * true every later menu call is ignored, so repeated presses cannot start a second load.
 */
using System;
[Serializable]
public class menuGeneral : UnityEngine.MonoBehaviour 
{
    public UnityEngine.AudioClip touchSound;
    private UnityEngine.GameObject mision;
    private bool cambiarArea;

    public menuGeneral() {}

    public void Start() => mision = UnityEngine.GameObject.Find("plataformas");
    public void menu(string menuselect_)
    {
        if (!cambiarArea)
        {
			UnityEngine.AudioSource.PlayClipAtPoint(touchSound, transform.position);
            switch (menuselect_)
            {
                case "menu":
                    StartCoroutine(cargarNivel("menu"));
                    break;
                // Action names count from 1 while slots and scenes count from 0: episodio1 sets
                // slot 0 and loads episodio0.
                case "episodio1":
                    areaPropiedades.slot = 0;
                    StartCoroutine(cargarNivel("episodio0"));
                    break;

                case "episodio2":
                    areaPropiedades.slot = 1;
                    StartCoroutine(cargarNivel("episodio1"));
                    break;

                case "selectScreen1":
                    // The PlayerPrefs key is the slot number followed by "tuto", such as "0tuto".
                    // While that key is 0 or absent, the tutorial loads instead of selector.
                    if (UnityEngine.PlayerPrefs.GetInt(areaPropiedades.slot + "tuto", 0) == 0) StartCoroutine(cargarNivel("tutorial"));
                    else StartCoroutine(cargarNivel("selector"));
                    break;

                case "selectScreen2":
                    StartCoroutine(cargarNivel("selector2"));
                    break;

                case "Mapa1":
                    // Same gate as in MenuControl. If it fails, nothing loads and cambiarArea
                    // stays false, so other presses still work.
                    if (areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[0]] > 0 && areaPropiedades.vidaPersonajes[areaPropiedades.posicionActual[1]] > 0 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[0]] == 1 && areaPropiedades.bloqueos[areaPropiedades.posicionActual[1]] == 1) StartCoroutine(cargarNivel("mapa1"));
                    break;
                
                case "verdialogos":
                    mision.SendMessageUpwards("verdialogos", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    break;
                case "tienda":
                    StartCoroutine(cargarNivel("tienda"));
                    break;

				case "time":
					PopUp.popUP.ActualizarPopUP("you want to\nspend a day?",true, "pasarDias");
					break;
				
				case "time2":
					PopUp.popUP.ActualizarPopUP("you want to\nspend a day?",true, "pasarDias2");
					break;
            }
        }
    }
    public System.Collections.IEnumerator cargarNivel(string nivel_)
    {
        // Set before the wait, so the lock already holds during the half-second delay.
        cambiarArea = true;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        UnityEngine.Application.LoadLevel(nivel_);
    }
}
