/*
 * Counts down an automatic revive for character id, due one hour after its saved time of death, or
 * one hour after start if none is saved. Each frame while that character's vitality is zero or
 * less, it sends curarPlayer upward if the day has changed or the time is up; otherwise it writes
 * the remaining minutes to the exSpriteFont.
 */
using UnityEngine;

[System.Serializable]
public   class restablecimientoAuto : MonoBehaviour
{

	public  int id;
	 
	private  int diaMuerte;
	 
	private  int horaMuerte;
	 
	private  int minutoMuerte;
	 
	private  int horaRevive;
	private exSpriteFont propert;
	private int minutoActual;

	public virtual void Start()
	{
		propert=(exSpriteFont)this.gameObject.GetComponent(typeof(exSpriteFont));
		horaMuerte=PlayerPrefs.GetInt(areaPropiedades.slot + "muertePlH" + id , System.DateTime.Now.Hour);
		diaMuerte=PlayerPrefs.GetInt(areaPropiedades.slot + "muertePlD" + id , System.DateTime.Now.DayOfYear);
		minutoMuerte=PlayerPrefs.GetInt(areaPropiedades.slot + "muertePlMin" + id , System.DateTime.Now.Minute);
		// Revive time in minutes of the day: a death at 14:20 gives (14+1)*60+20 = 920, which is
		// 15:20.
		horaRevive=(horaMuerte+1)*60;
		horaRevive+=minutoMuerte;

	}

	public virtual  void Update()
	{
		if(areaPropiedades.vidaPersonajes[id]<=0){
			if(System.DateTime.Now.DayOfYear!=diaMuerte) {
			   curar();
			}else{
				minutoActual=System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute;
				if(horaRevive<=minutoActual){
					curar();		
				}else if(System.DateTime.Now.Hour > horaMuerte+1){
					curar();			
				}else{
					tiempoRestante();
				}
			}
		}
	}

	public virtual void curar()
	{
		SendMessageUpwards("curarPlayer");
	}

	public virtual void tiempoRestante()
	{
	  int tiempo=horaRevive-minutoActual;
		if(propert==null) propert=(exSpriteFont)this.gameObject.GetComponent(typeof(exSpriteFont));
		propert.text=tiempo + " minutes \n to automatic restore";
		propert.ForceUpdateMesh(propert.meshFilter.sharedMesh);
	}

}
