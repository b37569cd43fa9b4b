/*
 * Drives a tutorial as a step machine. misionActual picks the step that actualizarMision runs, and
 * verdialogos shows dialog ids from actual up to maximo, one per call. When that range runs out,
 * verdialogos restores the menus and player control and re-runs the current step. llegarAPunto and
 * conteoSumarMuertes re-enter the steps from outside. The last step pans the camera, fades the
 * light and loads another scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorialMision : MonoBehaviour
{

	public Transform[] posiciones;
	public GameObject mensaje;
	public GameObject luz,camara;
	public GameObject[] pushMonster;
	public GameObject[] menus;
	public string documento="Tutorial";
	public Color color_;

	/// <summary>
	/// Dialog ids form the range actual to maximo minus one, so the start values 1 and 2 give a
	/// single opening line, id 1.
	/// </summary>
	int actual=1,maximo=2;
	string texto=" ";
	/// <summary>
	/// Steps 1 and 7 have no case, so they stay put until llegarAPunto moves them on.
	/// </summary>
	int misionActual;
	int muertes;
	Vector3 posActual,posNueva;

	public IEnumerator Start ()
	{
		luz.renderer.material.SetColor("_TintColor",color_);
		yield return new WaitForSeconds(5);
		mensaje.SetActive(true);
		verdialogos();
	}


	public void conteoSumarMuertes (int id)
	{
		muertes++;
		StartCoroutine(actualizarMision());
	}

	
	public IEnumerator actualizarMision() {

			switch(misionActual){
			
				case 0:
			SendMessageUpwards("moverPoint",posiciones[0].position,SendMessageOptions.DontRequireReceiver);
				misionActual++;
					break;
				// Opens the dialog range 2 through 7 and freezes control, and the step index moves
				// only after the one-second wait.
				case 2:
						actual=2;
						maximo=8;
						SendMessageUpwards("cambiarControl",control.nulo,SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(1);
					verdialogos();
				misionActual++;
					break;
				case 3:
				SendMessageUpwards("activarBoton",0,SendMessageOptions.DontRequireReceiver);
				misionActual++;
					break;
				case 4:
						actual=8;
						maximo=10;
						SendMessageUpwards("cambiarControl",control.nulo,SendMessageOptions.DontRequireReceiver);
						SendMessageUpwards("moverPoint",posiciones[1].position,SendMessageOptions.DontRequireReceiver);
					Destroy(posiciones[1].gameObject);
					yield return new WaitForSeconds(3);
					verdialogos();
				misionActual++;
					break;
				case 5:
				SendMessageUpwards("activarBoton",1,SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(1);
				misionActual++;
					break;
				case 6:
				// Advances only when exactly four kills have been counted; other calls leave the
				// step at 6.
				if(muertes==4){
						actual=10;
						maximo=11;
						Destroy(posiciones[2].gameObject);
						SendMessageUpwards("cambiarControl",control.nulo,SendMessageOptions.DontRequireReceiver);
						SendMessageUpwards("seguir",1,SendMessageOptions.DontRequireReceiver);
						yield return new WaitForSeconds(2);
						verdialogos();
					misionActual++;
						}
					break;
				case 8:
				posActual=camara.transform.position;
				// The target keeps the monster's horizontal position at the camera's current
				// height, and posActual is kept so MoverCamara can return.
				posNueva=pushMonster[0].transform.position;
				posNueva.y=posActual.y;
					SendMessageUpwards("cambiarControl",control.nulo,SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(1);
					SendMessageUpwards("pushMonster",pushMonster[0],SendMessageOptions.DontRequireReceiver);
					camara.SendMessage("desactivarCamara",true);	
					StartCoroutine(MoverCamara(posNueva));
					misionActual++;
					break;
				default:
				break;
				
				}

	}

	/// <summary>
	/// Moves the camera at 40 units per second until it lands exactly on posit, waits two seconds,
	/// then eases it back while raising alpha by 0.4 per second, so a fade from 0 lasts 2.5
	/// seconds.
	/// </summary>
	public IEnumerator MoverCamara(Vector3 posit){
		while(posit!=camara.transform.position){
			camara.transform.position=Vector3.MoveTowards(camara.transform.position,posit,40*Time.deltaTime);
			
			yield return new WaitForSeconds(0);
			}
			yield return new WaitForSeconds(2);
		while(color_.a<1){
			luz.renderer.material.SetColor("_TintColor",color_);
			
			camara.transform.position=Vector3.MoveTowards(camara.transform.position,posActual,40*Time.deltaTime);
			color_.a+=0.4f*Time.deltaTime;
			yield return new WaitForSeconds(0);
			}
		Application.LoadLevel("animacion2");
	}
	
	public void  llegarAPunto (){
		misionActual++;
		StartCoroutine(actualizarMision());
	}
	
	public void verdialogos (){

				// Example: with actual 8 and maximo 10, calls show ids 8 and 9, and the third call
				// takes the else branch.
				if(maximo!=actual){
					BroadcastMessage ("cambiarControl", control.nulo, SendMessageOptions.DontRequireReceiver);
					var  dialog = DialogControl.GetDialog(documento,actual);
					for (int i = 0; i < menus.Length; i ++){
						menus[i].SetActive(false);
					}

					mensaje.SetActive(true);
					var  texto = dialog.actor+":"+dialog.dialog;
					BroadcastMessage("colocarTexto", texto);
					BroadcastMessage("colocarImagen", dialog.actor);
					actual++;
				}
				else {

					for (int i = 0; i < menus.Length; i ++){
						menus[i].SetActive(true);
					}					
					mensaje.SetActive(false);
					
					
					SendMessageUpwards("cambiarControl",control.player,SendMessageOptions.DontRequireReceiver);
					StartCoroutine(actualizarMision());
					
				}
	}
}
