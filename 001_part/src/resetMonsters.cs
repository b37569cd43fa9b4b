using UnityEngine;

[System.Serializable]
public class resetMonsters : MonoBehaviour
{

	public  string versionActual="1.0.5";

	public virtual void Start()
	{
	 // Any day other than the saved one is a new day, also across the new year.
	 int dia=PlayerPrefs.GetInt(areaPropiedades.slot+"actDey",0);
		// First run only records today without clearing, since 0 is never today and the block
		// below clears anyway.
		if(dia==0){
			PlayerPrefs.SetInt(areaPropiedades.slot+"actDey",System.DateTime.Now.DayOfYear);
		}
		if(dia!=System.DateTime.Now.DayOfYear){
			for(int id=0;id<8;id++){
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "posE", "nulo");
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "vidaE", "nulo");
			PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "tipoE", "nulo");
			}
			PlayerPrefs.SetInt(areaPropiedades.slot + "actDey", System.DateTime.Now.DayOfYear);
		}
		
		int dia2 = System.DateTime.Now.DayOfYear;
		// A missing version key reads as "1.0.4", so existing saves reset once when versionActual
		// differs; this also moves the player to a fixed start position.
		if(PlayerPrefs.GetString(areaPropiedades.slot+"versionActual","1.0.4") != versionActual){
			for(int id=0;id<8;id++){
				PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "posE", "nulo");
				PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "vidaE", "nulo");
				PlayerPrefs.SetString(areaPropiedades.slot +string.Empty+ id + "tipoE", "nulo");
			}
			PlayerPrefs.SetString(areaPropiedades.slot+"posP1", "-147.3212,-0.05245178,186.0896");
			
			PlayerPrefs.SetString(areaPropiedades.slot+"versionActual", versionActual);
		}
		
		
	}

}
