/*
 * Shows and runs a paid restore of one character's health. Start reads areaPropiedades health and
 * upgrade level for id and decides which of lvlUP, dialogo, timerG and the button are visible.
 * OnButton charges coste crystals. curarPlayer runs lvlupp for free. Both then set health to
 * pedirVitalidades(id), save it with the minerals, message parents with "actualizar" and call
 * revivirPlayer.
 */
using UnityEngine;
using System.Collections;

//-- Script para la curacion de personajes-//
[System.Serializable]
public class restablecer : MonoBehaviour
{
public int coste = 100;
public int timeMax;
public int id;

private bool activar;
private bool activar_;
public AudioClip curarSound;
public AudioClip fayoSound;
public GameObject botonG;
public GameObject timerG;
public GameObject lvlUP;
public GameObject dialogo;
public GameObject revivirAnim;

public bool restablecimeintoAuto = true; // Desabla la funcion restablecimiento automatico

public void Start()
{
if(areaPropiedades.vidaPersonajes[id] <= 0)
	{this.lvlUP.SetActive(false);
	if(dialogo != null){dialogo.SetActive(false);}}
else
	{this.lvlUP.SetActive(true);
	if(dialogo != null){dialogo.SetActive(true);}}
// This runs after the health check, so an upgrade level above 3 hides lvlUP even for a living
// character.
if(areaPropiedades.mejoras[id] > 3){this.lvlUP.SetActive(false);}

if(restablecimeintoAuto)
{if(areaPropiedades.vidaPersonajes[id] <= 0){timerG.SetActive(true);}else {timerG.SetActive(false);}}

exSpriteFont botonText = botonG.GetComponent<exSpriteFont>();
botonText.text = "Restore:\n"+coste+" Crystals";
botonText.ForceUpdateMesh(botonText.meshFilter.sharedMesh);

// When auto restore is on, the button is hidden only when health equals the full value from
// pedirVitalidades.
if(!restablecimeintoAuto){timerG.SetActive(false);}
else if(areaPropiedades.vidaPersonajes[id] == areaPropiedades.pedirVitalidades(id)){botonG.SetActive(false);}
else{botonG.SetActive(true);}
}

public IEnumerator lvlupp()
{
activar = false;
activar_ = false;
botonG.SetActive(false);
timerG.SetActive(false);
this.lvlUP.SetActive(true);
if(dialogo != null){dialogo.SetActive(true);}
revivirAnim.animation.Play();
AudioSource.PlayClipAtPoint(curarSound, Camera.main.transform.position);
// Health is written and saved only after the 0.3 s wait, so the animation and sound start first.
yield return new WaitForSeconds(0.3f);
areaPropiedades.vidaPersonajes[id] = areaPropiedades.pedirVitalidades(id);
areaPropiedades.grabarVidaPlayer();
areaPropiedades.grabarminerales(true);}

public void revivirPlayer(){
// The check reads character index 1, not id. When mission is 1 it advances mission to 2 and asks
// parents to show dialogue range 9 to 10.
if(areaPropiedades.mision == 1 && areaPropiedades.vidaPersonajes[1] > 0)
{areaPropiedades.mision++;
this.SendMessageUpwards("verdialogo",new Vector2(9,10));}
}

public IEnumerator OnButton(OnMouseEvents mouseEvent){
// Without enough crystals, only the failure sound plays and nothing is changed.
if(areaPropiedades.cristales >= coste)
{
areaPropiedades.cristales -= coste;
activar = false;
activar_ = false;
botonG.SetActive(false);
timerG.SetActive(false);
this.lvlUP.SetActive(true);
if(dialogo != null){dialogo.SetActive(true);}
revivirAnim.animation.Play();
AudioSource.PlayClipAtPoint(curarSound, Camera.main.transform.position);
yield return new WaitForSeconds(0.3f);
areaPropiedades.vidaPersonajes[id] = areaPropiedades.pedirVitalidades(id);
areaPropiedades.grabarVidaPlayer();
areaPropiedades.grabarminerales(true);

this.SendMessageUpwards("actualizar");
revivirPlayer();
}

else{
AudioSource.PlayClipAtPoint(fayoSound, Camera.main.transform.position);}


}

public IEnumerator curarPlayer()
{
// Parents are notified only after lvlupp has finished its wait and saved the health.
yield return StartCoroutine(lvlupp());
this.SendMessageUpwards("actualizar");
revivirPlayer();
}

}
