/*
 * Shows a loading screen that cycles tip images on a timer and, after a set number of screens,
 * loads the scene named ecenario. When restaurarMonstruos is set, Start first writes "nulo" into
 * eight saved enemy entries and stores the characters' vitalities.
 */
using UnityEngine;
[System.Serializable]
public class randomTip : MonoBehaviour
{
	
	  public Texture2D[] imagenes;
	
	  public float intervalo;
	private exSpriteFont texto;
	private float timer;
	private int actual;
	public  GameObject textEx2D;
	 
	public  bool cambiarPantallas=true;
	public  string ecenario="selector";
	public  int pantallas=2;
	public  bool restaurarMonstruos=true;
	private int pantallasCount;
	public  bool esperarCargaData=false;

	public virtual void Start()
	{
		// The decrement lets Update's pantallasCount > pantallas test load after the given count:
		// with pantallas 2 it becomes 1, so the scene loads on the second timer tick.
		pantallas-=1;
		if(restaurarMonstruos){
		for(int id=0;id<8;id++){
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "posE", "nulo");
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "vidaE", "nulo");
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "tipoE", "nulo");
			
		}
		areaPropiedades.vidaPersonajes[0]=areaPropiedades.pedirVitalidades(0);
		// Character 1's vitality is only fetched when the current mission is above 3.
		if(areaPropiedades.pedirMisionActual()>3) {
		   areaPropiedades.vidaPersonajes[1]=areaPropiedades.pedirVitalidades(1);
		}
		areaPropiedades.vidaPersonajes[2]=areaPropiedades.pedirVitalidades(2);
		areaPropiedades.grabarVidaPlayer();
		}
		
		texto=(exSpriteFont)textEx2D.GetComponent(typeof(exSpriteFont));
		pantallasCount=0;
		timer=Time.time+intervalo;
		actual=Random.Range(0,imagenes.Length);
		this.gameObject.renderer.material.mainTexture=imagenes[actual];
		cambiarTexto();
	}

	public virtual void cambiarTexto()
	{
		// Only images 0 and 2 get the written tip; any other index clears the text.
		if(actual==0 || actual==2){
			texto.text="Algunos personajes\ncomo Desgal e Irk\npueden realizar\nataques y moverse\nestrategicamente\npara evitar enemigos";
			texto.ForceUpdateMesh(texto.meshFilter.mesh);
		}else{
			texto.text=string.Empty;
		}
	}

	public virtual  void Update()
	{
		if(Time.time>timer){
			timer=Time.time+intervalo;
			if(cambiarPantallas) actual++;
			if(actual>imagenes.Length-1) actual=0;
			pantallasCount++;
			if(pantallasCount>pantallas){
				if(ecenario!=string.Empty){
					if(!esperarCargaData){
						 Application.LoadLevel(ecenario);
					}else{
						Debug.Log("esperando cargar data "+webplayer.dataCount);
						// While waiting for data, each tick past the limit logs and retries,
						// loading only once webplayer.dataCount exceeds maxCount.
						if(webplayer.dataCount>webplayer.maxCount){
							Application.LoadLevel(ecenario);
						}
					}
				}else{
					// An empty ecenario restarts the count instead of loading, so the tips keep
					// cycling.
					pantallasCount=0;				
				}
			}else{
				cambiarTexto();
				this.gameObject.renderer.material.mainTexture=imagenes[actual];	
			}
		}
	}

}
