/*
 * Each frame, when the selected player comes within alcance, it teleports them through the NPC
 * script on creac. If the saved mission is already past requerimientoMision, the trip is free.
 * Otherwise the local and global kill counts and the crystals must meet their requirements. If
 * pasarMision is also set, the mission must equal requerimientoMision, and the trip then advances
 * the mission and spends the crystals.
 */
using UnityEngine;

[System.Serializable]
public class teleport : MonoBehaviour
{
   
	public  int destino=0;
	public  float alcance=6f;
	public  Vector3 coordenadaDestino;
	public  Transform retorno;
	public  GameObject creac;
	
	public  bool pasarMision=false;
	public  int requerimientoMision;
	public  int requerimientoMineral;
	
	public  int requerimientoMuertes;
	public  int requerimientoMuertesLocal;

	public virtual void Update()
	{
		int select=areaPropiedades.selector;
		if(inteligeniaNPC.jugadores[ select] != null){
	float distancia=Vector3.Distance(this.transform.position, inteligeniaNPC.jugadores[ select].transform.position);
		if(distancia < alcance)
		{
				int globalMuertes=PlayerPrefs.GetInt(areaPropiedades.slot+"mortTal");
				int muertesLocales=PlayerPrefs.GetInt(areaPropiedades.slot+string.Empty + areaPropiedades.areActual + "muT",0);

				inteligeniaNPC crear=null;
				// Skips every requirement, including the crystal cost, for missions already beyond
				// this one.
				if(areaPropiedades.mision>requerimientoMision){
						crear=(inteligeniaNPC)creac.GetComponent(typeof(inteligeniaNPC));
						crear.teleportar(destino,coordenadaDestino,retorno.position);
						return;
				}
				if(muertesLocales>=requerimientoMuertesLocal && globalMuertes>=requerimientoMuertes &&  requerimientoMineral<=areaPropiedades.cristales){
					if(pasarMision){
						if(requerimientoMision==areaPropiedades.mision){
							areaPropiedades.mision+=1;
							areaPropiedades.grabarMision(areaPropiedades.mision);
							areaPropiedades.cristales-=requerimientoMineral;
		
							crear=(inteligeniaNPC)creac.GetComponent(typeof(inteligeniaNPC));
							crear.teleportar(destino,coordenadaDestino,retorno.position);
						}else{
							// Same text as the failed-requirements branch; any escribirTexto
							// receiver on this object or its parents gets it again each frame
							// while the player stays in range.
							if(LanguageControl.language==SystemLanguage.Spanish) SendMessageUpwards("escribirTexto","Debes completar la misión primero");
							else SendMessageUpwards("escribirTexto","you must complete the mission before");
						}
					}else{
						crear=(inteligeniaNPC)creac.GetComponent(typeof(inteligeniaNPC));
						crear.teleportar(destino,coordenadaDestino,retorno.position);
					}
				}else{
					if(LanguageControl.language==SystemLanguage.Spanish) SendMessageUpwards("escribirTexto","Debes completar la misión primero");
					else SendMessageUpwards("escribirTexto","you must complete the mission before");
				}
			
		}
		}
	}

}
