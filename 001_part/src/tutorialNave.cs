/*
 * Toggles one object, marks the tutorial done in PlayerPrefs under areaPropiedades.slot plus
 * "tuto", and loads scenes. On the way to "selector" it also removes a "One shot audio" object and
 * shows the banner.
 */
using UnityEngine;

[System.Serializable]
public class tutorialNave : MonoBehaviour
{
	public GameObject objeto;
	
	public  void  activarObjeto (){
		// active an object.
		objeto.SetActive(true);	
	}
	
	public  void  desactivarObject (){
		// deactivate an object.
		objeto.SetActive(false);	
	}
	
	public  void  cargarNivel (string  levelLoad){

		//destroy the audio in case that it still being played.
		if(levelLoad.Equals("selector")){

			GameObject souces=GameObject.Find("One shot audio");
			if(souces!=null)
				Destroy(souces);
				// Runs for every "selector" load, not only when the audio object was found.
				PlayerPrefs.SetInt(areaPropiedades.slot+"tuto",1);
				BannerControl.Show();
			}

		Application.LoadLevel(levelLoad);
	
	}

	public void  pasoTutorial (){
		PlayerPrefs.SetInt(areaPropiedades.slot+"tuto",1);
	}

	public void  OnButton ( OnMouseEvents  mouseEvent  ){

			PlayerPrefs.SetInt(areaPropiedades.slot+"tuto",1);
				BannerControl.Show();
 			GameObject souces=GameObject.Find("One shot audio");
			if(souces!=null)
				Destroy(souces);
			Application.LoadLevel("selector");

	}
}
