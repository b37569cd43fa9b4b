/*
 * Sets up per-unit combat settings and keeps one save slot's player data, moving it to and from
 * Unity PlayerPrefs. PropiedadesClase.propiedadesUnidad reads the unit kind from a characters
 * component and fills in its effects, ranges and delay. The static areaPropiedades holds loaded
 * values in shared static fields. Every key it reads or writes starts with the current slot
 * number, so slot must be set before cargarDatosPlayer or any other load or save runs. Stat
 * formulas take a character index from 0 to 3 and grow with that character's level in mejoras. Of
 * these methods, only addGold and saveFullData call PlayerPrefs.Save.
 */
using UnityEngine;
using System;
using System.Globalization;


[Serializable]
public class PropiedadesClase{
	public virtual void DarkantisPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.corte;
		propiedades.efectoMele1   = efectoXF.corte;
		propiedades.efectoMele2   = efectoXF.corte;
		propiedades.efectoDist   = efectoXF.balaExplo;
		propiedades.rastro  		= efectoXF.nulo;
		propiedades.sangre  = efectoXF.bloodGreen;
		propiedades.muerteEfecto = efectoXF.bloodGreen;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 2;
		propiedades.rangoVision = 20;
		propiedades.delay = 0.2f;
		propiedades.tipo = tipoUnidad.corta;
	}
	public virtual void SoldierPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.hit;
		propiedades.efectoMele1   = efectoXF.hit;
		propiedades.efectoMele2   = efectoXF.hit;
		propiedades.efectoDist   = efectoXF.balaExplo;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.blood1;
		propiedades.muerteEfecto = efectoXF.teleport;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 3;
		propiedades.rangoVision = 15;
		propiedades.delay = 0.1f;
		propiedades.tipo = tipoUnidad.alcance;
	}
	public virtual void FuriaPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.corte;
		propiedades.efectoMele1   = efectoXF.garra1;
		propiedades.efectoMele2   = efectoXF.garra2;
		propiedades.efectoDist   = efectoXF.rastro;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.blood1;
		propiedades.muerteEfecto = efectoXF.teleport;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 3;
		propiedades.rangoVision = 15;
		propiedades.delay = 0.4f;
		propiedades.tipo = tipoUnidad.corta;
	}
	public virtual void RobotPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.hit;
		propiedades.efectoMele1   = efectoXF.nulo;
		propiedades.efectoMele2   = efectoXF.nulo;
		propiedades.efectoDist   = efectoXF.balaExplo;
		propiedades.rastro  		= efectoXF.nulo;
		propiedades.sangre  = efectoXF.humo;
		propiedades.muerteEfecto = efectoXF.teleport;
		propiedades.alcanceLargo = 17;
		propiedades.alcanceCorto = 4;
		propiedades.rangoVision = 15;
		propiedades.delay = 0.4f;
		propiedades.tipo = tipoUnidad.alcanceEstatico;
	}
	public virtual void MagoPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.hit;
		propiedades.efectoMele1   = efectoXF.hit;
		propiedades.efectoMele2   = efectoXF.hit;
		propiedades.efectoDist   = efectoXF.nulo;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.blood1;
		propiedades.muerteEfecto = efectoXF.teleport;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 3;
		propiedades.rangoVision = 15;
		propiedades.delay = 0.2f;
		propiedades.tipo = tipoUnidad.corta;
	}
	/// <summary>
	/// Unlike most of the other unit methods, this one never sets rangoVision, so the component
	/// keeps whatever vision range it already had.
	/// </summary>
	public virtual void UbiliskPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.nulo;
		propiedades.efectoMele1   = efectoXF.nulo;
		propiedades.efectoMele2   = efectoXF.nulo;
		propiedades.efectoDist   = efectoXF.nulo;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.bloodGreen;
		propiedades.muerteEfecto = efectoXF.bloodGreen;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 3;
		propiedades.tipo = tipoUnidad.alcance;
		propiedades.delay = 0.5f;
	}
	public virtual void ObeliskPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.hit;
		propiedades.efectoMele1   = efectoXF.garra1;
		propiedades.efectoMele2   = efectoXF.garra2;
		propiedades.efectoDist   = efectoXF.rastro;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.bloodGreen;
		propiedades.muerteEfecto = efectoXF.bloodGreen;
		propiedades.alcanceLargo = 20;
		propiedades.alcanceCorto = 4;
		propiedades.rangoVision = 20;
		propiedades.delay = 0.5f;
		propiedades.tipo = tipoUnidad.corta;
	}
	/// <summary>
	/// Like UbiliskPropiedades, this leaves rangoVision as it was. Its short range of 8 is the
	/// largest alcanceCorto set in this class.
	/// </summary>
	public virtual void CenteliskPropiedades(characters propiedades){
		propiedades.golpeMeleSound  = efectoSoud.nulo;
		propiedades.efectoMele1   = efectoXF.nulo;
		propiedades.efectoMele2   = efectoXF.nulo;
		propiedades.efectoDist   = efectoXF.nulo;
		propiedades.rastro  		= efectoXF.rastro;
		propiedades.sangre  = efectoXF.bloodGreen;
		propiedades.muerteEfecto = efectoXF.bloodGreen;
		propiedades.alcanceLargo = 15;
		propiedades.alcanceCorto = 8;
		propiedades.tipo = tipoUnidad.alcance;
		propiedades.delay = 0.5f;
	}
	/// <summary>
	/// Picks the setter from the component's unidad value; Artillero is handled by
	/// SoldierPropiedades. A unidad that matches none of the branches leaves the component
	/// unchanged.
	/// </summary>
	public virtual void propiedadesUnidad(GameObject character){
		characters personaje = (characters)character.GetComponent(typeof(characters));
		unidadClase unidad = personaje.unidad;
		if(unidad == unidadClase.Artillero){
			this.SoldierPropiedades(personaje);
		}else if(unidad == unidadClase.Mago){
			this.MagoPropiedades(personaje);
		}else if(unidad == unidadClase.Furia){
			this.FuriaPropiedades(personaje);
		}else if(unidad == unidadClase.Robot){
			this.RobotPropiedades(personaje);
		}else if(unidad == unidadClase.Ubilisk){
			this.UbiliskPropiedades(personaje);
		}else if(unidad == unidadClase.Darkantis){
			this.DarkantisPropiedades(personaje);
		}else if(unidad == unidadClase.Obelisk){
			this.ObeliskPropiedades(personaje);
		}else if(unidad == unidadClase.Centelisk){
			this.CenteliskPropiedades(personaje);
		}
	}
}


/// <summary>
/// Shared, process-wide player state plus helpers that build PlayerPrefs keys as slot number
/// followed by a field name. For example, with slot 2 the gold key is "2ro0".
/// </summary>
public static class areaPropiedades{
	/// <summary>
	/// Save slot prefix used by every key below. Changing it switches all later loads and saves to
	/// another slot, without reloading the static fields.
	/// </summary>
	[NonSerialized]public static int slot;
	[NonSerialized]public static int[] posicionActual = new int[3];
	[NonSerialized]public static Vector3 posicionesPlayer;
	[NonSerialized]public static int selector;
	[NonSerialized]public static int cristales;
	[NonSerialized]public static int marfil;
	[NonSerialized]public static int oro;
	[NonSerialized]public static int escamas;
	/// <summary>
	/// Current life per character index, written under "hpP" keys by grabarPosPlayer and
	/// grabarVidaPlayer.
	/// </summary>
	[NonSerialized] public static int[] vidaPersonajes = new int[4];
	/// <summary>
	/// Upgrade level per character index. It is read by the damage, life and skill lookups and
	/// saved by grabarMejoras.
	/// </summary>
	[NonSerialized]public static int[]  mejoras = new int[4];
	/// <summary>
	/// Has no initializer here, so it must be assigned before cargarVidasEne or grabarVidasEne
	/// index into it.
	/// </summary>
	[NonSerialized]public static int[] tipoUniRand;
	[NonSerialized]public static bool auraMAgo;
	[NonSerialized]public static bool visionFelinaActiva = true;
	[NonSerialized]public static bool EscudosEnergia;
	[NonSerialized] public static int[] bloqueos = new int[4];
	[NonSerialized] public static int mision;
	[NonSerialized] public static int muertesTotal;
	[NonSerialized] public static int areActual;
	[NonSerialized] public static int episodios = 2;
	[NonSerialized] public static bool recogerInstantaneo;
	[NonSerialized] public static string nombre;
	/// <summary>
	/// Adds to the stored gold rather than the in-memory oro, then copies the sum back into oro.
	/// For example, stored 40 plus val 15 saves 55, and oro becomes 55. A negative val lowers it.
	/// </summary>
	public static void addGold(int val){
		int cantidad = PlayerPrefs.GetInt(slot+"ro0",0) + val;
		PlayerPrefs.SetInt(slot+"ro0",cantidad);
		PlayerPrefs.Save();
		oro = cantidad;
	}
	public static void cargarDatosPlayer(){
		// bloqueos[2] is not touched here and keeps its earlier value.
		bloqueos[0] = 1;
		bloqueos[1] = 1;
		bloqueos[3] = 1;
		muertesTotal = PlayerPrefs.GetInt(slot+"mortTal",0);
		posicionActual[0] = int.Parse(PlayerPrefs.GetString(slot+"p0","0"));
		posicionActual[1] = int.Parse(PlayerPrefs.GetString(slot+"p1","0"));
		cristales = PlayerPrefs.GetInt(slot+"gr0",0);
		marfil = PlayerPrefs.GetInt(slot+"ar0",0);
		escamas = PlayerPrefs.GetInt(slot+"et0",0);
		oro = PlayerPrefs.GetInt(slot+"ro0",0);
		// Start lives used only when a character has no saved "hpP" entry: 200, 0, 150 and 0 by
		// index.
		int[] defaultVida = new int[vidaPersonajes.Length];
		defaultVida[0] = 200;
		defaultVida[1] = 0;
		defaultVida[2] = 150;
		defaultVida[3] = 0;
		// Loops over mejoras.Length but also indexes vidaPersonajes and defaultVida, so the three
		// arrays must stay the same length (4 here).
		for(int i = 0; i < mejoras.Length;i++){
			mejoras[i] = PlayerPrefs.GetInt(slot+""+i+"mJr",0);
			vidaPersonajes[i] = PlayerPrefs.GetInt(slot+"hpP"+i,defaultVida[i]);
		}
	}
	/// <summary>
	/// Parses the "x,y,z" string written by grabarPosPlayer, with "." for decimals whatever the
	/// device's language. Without a saved value, the built-in start position is used.
	/// </summary>
	public static Vector3 cargarPosPlayer(int id){
		string posicion = PlayerPrefs.GetString(slot+"posP"+id,"-147.3212,-0.05245178,186.0896");
		// ","[0] is the char ',', so the string splits into x, y and z. A stored string with fewer
		// than three parts throws an index error.
		string[] posSepara1 = posicion.Split(","[0]);
		posicionesPlayer.x = float.Parse(posSepara1[0], CultureInfo.InvariantCulture);
		posicionesPlayer.y = float.Parse(posSepara1[1], CultureInfo.InvariantCulture);
		posicionesPlayer.z = float.Parse(posSepara1[2], CultureInfo.InvariantCulture);
		// Also leaves the parsed value in the shared posicionesPlayer field. Vector3 is a struct,
		// so the caller receives a copy.
		return posicionesPlayer;
	}
	public static void saveFullData(){
		PlayerPrefs.Save();
	}
	/// <summary>
	/// The overloads without slot_ use the current slot; those with slot_ read another slot without
	/// changing slot. For example, data "Cmis" with slot_ 3 reads key "3Cmis".
	/// </summary>
	public static string cargarData(string data, string default_){
		return PlayerPrefs.GetString(slot+""+data,default_);
	}
	public static int cargarData(string data, int default_){
		return PlayerPrefs.GetInt(slot+""+data,default_);
	}
	public static string cargarData(string data,string default_, int slot_){
		return PlayerPrefs.GetString(slot_+""+data,default_);
	}
	public static int cargarData(string data, int default_, int slot_){
		return PlayerPrefs.GetInt(slot_+""+data,default_);
	}
	/// <summary>
	/// Only sets the value. It reaches disk when PlayerPrefs.Save is called, for example through
	/// saveFullData.
	/// </summary>
	public static void guardarData(string campo,string datos){
		PlayerPrefs.SetString(slot+""+campo,datos);
	}
	public static void guardarData(string campo,string datos,int slot_){
		PlayerPrefs.SetString(slot_+""+campo,datos);
	}
	public static void guardarData(string campo,int datos, int slot_){
		PlayerPrefs.SetInt(slot_+""+campo,datos);
	}
	public static void guardarData(string campo,int datos){
		PlayerPrefs.SetInt(slot+""+campo,datos);
	}
	public static void grabarMuertePlayer(int id){
		// Stores the hour, day of year and minute of the call, but not the year.
		PlayerPrefs.SetInt(slot+"muertePlH"+id,DateTime.Now.Hour);
		PlayerPrefs.SetInt(slot+"muertePlD"+id,DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt(slot+"muertePlMin"+id,DateTime.Now.Minute);
	}
	public static void grabarPosPlayer(int id,Vector3 pos){
		// Uses the invariant culture so the "x,y,z" text always has '.' decimals and can be split
		// on ',' by cargarPosPlayer. Current lives are saved in the same call.
		string posicion = ""+pos.x.ToString(CultureInfo.InvariantCulture)+","+pos.y.ToString(CultureInfo.InvariantCulture)+","+pos.z.ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(slot+"posP"+id,posicion);
		for(int i = 0; i < vidaPersonajes.Length;i++){
			PlayerPrefs.SetInt(slot+"hpP"+i,vidaPersonajes[i]);
		}
	}
	/// <summary>
	/// Base value plus a per-level step for each character. For example, id 1 at level 2 gives 30 +
	/// 2*10 = 50. Any id other than 0 to 3 returns 0 without reading mejoras.
	/// </summary>
	public static int daimionspedirDMGFiscio(int id){
		int danio;
		switch(id){//Personaje
		case 0:
			danio = 10+(mejoras[id]*5);
			break;
		case 1:
			danio = 30+(mejoras[id] * 10);
			break;
		case 2:
			danio = 50 + (mejoras[id] * 10);
			break;
		case 3:
			danio = 10 + (mejoras[id] * 10);
			break;
		default:
			danio = 0;
			break;
		}
		return danio;
	}
	/// <summary>
	/// For example, id 2 at level 3 gives 800 + 3*50 = 950. Unknown ids return 0.
	/// </summary>
	public static int daimionspedirHP(int id){
		int vida;
		switch(id){//Personaje
		case 0:
			vida = 60+(mejoras[id]*20);
			break;
		case 1:
			vida = 150+(mejoras[id] * 30);
			break;
		case 2:
			vida = 800 + (mejoras[id] * 50);
			break;
		case 3:
			vida = 200 + (mejoras[id] * 20);
			break;
		default:
			vida = 0;
			break;
		}
		return vida;
	}
	/// <summary>
	/// Matches daimionspedirDMGFiscio except for the bases of ids 1 and 3 (10 and 20). For example,
	/// id 3 at level 1 gives 30.
	/// </summary>
	public static int pedirDMGFiscio(int id){
		int danio;
		switch(id){//Personaje
		case 0:
			danio = 10+(mejoras[id]*5);
			break;
		case 1:
			danio = 10+(mejoras[id] * 10);
			break;
		case 2:
			danio = 50 + (mejoras[id] * 10);
			break;
		case 3:
			danio = 20 + (mejoras[id] * 10);
			break;
		default:
			danio = 0;
			break;
		}
		return danio;
	}
	/// <summary>
	/// For example, id 1 at level 2 gives 60 + 20 = 80. Unknown ids return 0.
	/// </summary>
	public static int pedirDMGMagico(int id){
		int danio;
		switch(id){//Personaje
		case 0:
			danio = 20+(mejoras[id]*10);
			break;
		case 1:
			danio = 60 + (mejoras[id] * 10);
			break;
		case 2:
			danio = 30 + (mejoras[id] * 10);
			break;
		case 3:
			danio = 20 + (mejoras[id] * 10);
			break;
		default:
			danio = 0;
			break;
		}
		return danio;
	}
	/// <summary>
	/// The upgrade is usually paid for, so the currencies are saved too, with the web push allowed.
	/// </summary>
	public static void grabarMejoras(int id){
		PlayerPrefs.SetInt(slot+""+id+"mJr",mejoras[id]);
		grabarminerales(true);
	}
	/// <summary>
	/// Year stamp of a rental under "&lt;slot&gt;&lt;id&gt;MercY". It is 0 when no rental was ever
	/// saved.
	/// </summary>
	public static int cargarDatosRentaMercY(int id){
		int anio;
		anio = PlayerPrefs.GetInt(slot+""+id+"MercY",0);
		return anio;
	}
	public static void grabarMision(int id){
		PlayerPrefs.SetInt(slot+"Cmis",id);
	}
	public static int pedirMisionActual(){
		return PlayerPrefs.GetInt(slot+"Cmis",0);
	}
	public static int cargarDatosRentaMercD(int id){//Dias
		int dias;
		dias = PlayerPrefs.GetInt(slot+""+id+"MercD",0);
		return dias;
	}
	/// <summary>
	/// Returns the whole rental days left, or 0 once it has expired. For example, a stored day of
	/// 100 and today 90 gives 10. On the stored day itself it counts as expired (0) once the
	/// current hour is past the stored hour. Any later year than the stored one also gives 0. A
	/// stored year ahead of today's counts its day past this year's end, on the 365-day basis of
	/// grabarDatosRentaMerc, so day 5 of next year is day 370.
	/// </summary>
	public static int cargarDatosDiasRenta(int id){//Dias
		// With nothing saved, anioMerc is 0, which is below the current year, so the result is 0.
		bool vencido = false;
		int diaRetorno = 0;
		int anioMerc = cargarDatosRentaMercY(id);
		int diaMerc = cargarDatosRentaMercD(id);
		int horaMerc = cargarDatosRentaMercH(id);
		int NoAnio = DateTime.Now.Year;
		int noDia = DateTime.Now.DayOfYear;
		int NoHora = DateTime.Now.Hour;
		if(anioMerc > NoAnio) diaMerc += (anioMerc-NoAnio)*365;

		// Only a strictly later year counts as expired here.
		if(NoAnio > anioMerc){
			vencido = true;
		}else if(noDia < diaMerc){
			vencido = false;
			// This is the only branch whose result stays above 0. Every other path returns 0,
			// including the same day before the cutoff hour.
			diaRetorno = diaMerc - noDia;
		}else if(noDia == diaMerc){
			if(NoHora > horaMerc){
				vencido = true;
				diaRetorno = 1;
			}else{
				vencido = false;
			}
		}else{
			vencido = false;
		}
		if(vencido){
			diaRetorno = 0;
		}
		return diaRetorno;
	}
	public static int cargarDatosRentaMercH(int id){
		int hora;
		hora = PlayerPrefs.GetInt(slot+""+id+"MercH",0);
		return hora;
	}
	/// <summary>
	/// Extends a rental by dias. If the stored end day is still ahead of today, the days are added
	/// to it; otherwise counting starts from today. A stored day of another year is first counted
	/// from this year's start, 365 days a year. The hour is stamped so the same-day check in
	/// cargarDatosDiasRenta has a cutoff.
	/// </summary>
	public static void grabarDatosRentaMerc(int id,int dias){//Dias
		// NoDiasCar ends up as a day number counted from the start of this year.
		int NoDiasCar;
		int NoAnio;
		NoDiasCar = PlayerPrefs.GetInt(slot+""+id+"MercD",0);
		NoAnio = System.DateTime.Now.Year;
		// With no saved rental the stored year is 0, so this goes far below zero and the else
		// branch counts from today. For example, today 360 plus 10 days gives 370, which the wrap
		// below stores as next year's day 5.
		NoDiasCar += (cargarDatosRentaMercY(id)-NoAnio)*365;
		if(NoDiasCar > DateTime.Now.DayOfYear){
			NoDiasCar = NoDiasCar+dias;
		}else{
			NoDiasCar = DateTime.Now.DayOfYear+dias;
		}
		// Subtracts 365 only once, moving the end at most one year ahead.
		if(NoDiasCar > 365){
			NoAnio++;
			NoDiasCar = NoDiasCar - 365;
		}
		PlayerPrefs.SetInt(slot+""+id+"MercY",NoAnio);
		PlayerPrefs.SetInt(slot+""+id+"MercD",NoDiasCar);
		PlayerPrefs.SetInt(slot+""+id+"MercH",DateTime.Now.Hour);
	}
	/// <summary>
	/// For example, id 3 at level 2 gives 500 + 40 = 540. Unknown ids return 0.
	/// </summary>
	public static int pedirVitalidades(int id){
		int vitalidad;
		switch(id){//Personaje
		case 0:
			vitalidad = 200+(mejoras[id]*20);
			break;
		case 1:
			vitalidad = 150+(mejoras[id]*20);
			break;
		case 2:
			vitalidad = 150+(mejoras[id]*20);
			break;
		case 3:
			vitalidad = 500 + (mejoras[id] * 20);
			break;
		default:
			vitalidad = 0;
			break;
		}
		return vitalidad;
	}
	/// <summary>
	/// Fixed skill names per character index; unknown ids give "N/A".
	/// </summary>
	public static string pedirHabilidad1(int id){
		string Habilidad = "N/A";
		switch(id){//Personaje
		case 0:
			Habilidad = "Disparo laser";
			break;
		case 1:
			Habilidad = "Golpe electrico";
			break;
		case 2:
			Habilidad = "Doble ataque";
			break;
		case 3:
			Habilidad = "Multidisparo";
			break;
		default:
			Habilidad = "N/A";
			break;
		}
		return Habilidad;
	}
	public static string pedirHabilidad2(int id){
		// Unlike the other two skill lookups, an unknown id returns an empty string, not "N/A".
		string Habilidad = string.Empty;
		switch(id){//Personaje
		case 0:
			Habilidad = "N/A";
			break;
		case 1:
			Habilidad = "Bola de Fuego";
			break;
		case 2:
			Habilidad = "Piruetas";
			break;
		case 3:
			Habilidad = "N/A";
			break;
		default:
			Habilidad = string.Empty;
			break;
		}
		return Habilidad;
	}
	public static string pedirHabilidad3(int id){
		string Habilidad = "N/A";
		switch(id){//Personaje
		case 0:
			Habilidad = "N/A";
			break;
		case 1:
			// Character 1 shows this skill only from level 2 upward; below that it keeps the
			// initial "N/A".
			if(mejoras[id] > 1){
				Habilidad = "Aura de Fuego";
			}
			break;
		case 2:
			Habilidad = "Ojo felino";
			break;
		case 3:
			Habilidad = "N/A";
			break;
		default:
			Habilidad = "N/A";
			break;
		}
		return Habilidad;
	}
	/// <summary>
	/// Writes all four currencies from the static fields. webplayer.web.grabarTotal() is called
	/// only when both webplayer.navegadorWeb and web are true.
	/// </summary>
	public static void grabarminerales(bool web){
		PlayerPrefs.SetInt(slot+"gr0",cristales);
		PlayerPrefs.SetInt(slot+"ar0",marfil);
		PlayerPrefs.SetInt(slot+"et0",escamas);
		PlayerPrefs.SetInt(slot+"ro0",oro);
		if(webplayer.navegadorWeb == true){
			if(web == true){
				webplayer.web.grabarTotal();
			}
		}
	}
	public static void grabarVidaPlayer(){
		for(int i = 0; i < vidaPersonajes.Length;i++){
			PlayerPrefs.SetInt(slot+"hpP"+i,vidaPersonajes[i]);
		}
	}
	/// <summary>
	/// Expects entries split by 'T', each "x,y,z", as written by grabarPosicionesEnemigas. The
	/// "nulo" default means nothing saved, and then the transforms are left where they are.
	/// </summary>
	public static void cargarPosiciones(int id, Transform[] posiciones){
		string posicion = PlayerPrefs.GetString(slot+""+id+"posE","nulo");
		if(posicion != "nulo"){
			string[] posSepara1 = posicion.Split("T"[0]);
			// With fewer saved entries than transforms, nothing is moved. The saved positions and
			// lives are reset to "nulo" under areActual, not under id.
			if(posSepara1.Length >= posiciones.Length){
				for(int i = 0; i < posiciones.Length;i++){
					string[] posSepara2 = posSepara1[i].Split(","[0]);
					float posX = float.Parse(posSepara2[0], CultureInfo.InvariantCulture);
					// Transform.position returns a copy, so each axis is changed on a local
					// Vector3 and assigned back.
					Vector3 pos = posiciones[i].position;
					pos.x = posX;
					posiciones[i].position = pos;
					float posY = float.Parse(posSepara2[1], CultureInfo.InvariantCulture);
					pos = posiciones[i].position;
					pos.y = posY;
					posiciones[i].position = pos;
					float posZ = float.Parse(posSepara2[2], CultureInfo.InvariantCulture);
					pos = posiciones[i].position;
					pos.z = posZ;
					posiciones[i].position = pos;
				}
			}else{
				PlayerPrefs.SetString(slot+""+areActual+"posE","nulo");
				PlayerPrefs.SetString(slot+""+areActual+"vidaE","nulo");
			}
		}
	}
	public static void grabarPosicionesEnemigas(int id, Transform[] posiciones,int maximo){
		// Starts as null; C# string concatenation treats null as empty. For example, two
		// transforms at (1,2,3) and (4,5,6) give "1,2,3T4,5,6". Only the first maximo transforms
		// are used.
		string posiciones_ = null;
		for(int i = 0; i < maximo; i++){
			// The trailing "T" is left off for the last entry written, at maximo-1.
			if(i != maximo-1){
				posiciones_ = posiciones_ + posiciones[i].position.x.ToString(CultureInfo.InvariantCulture) + ",";
				posiciones_ = posiciones_ + posiciones[i].position.y.ToString(CultureInfo.InvariantCulture) + ",";
				posiciones_ = posiciones_ + posiciones[i].position.z.ToString(CultureInfo.InvariantCulture) + "T";
			}else{
				posiciones_ = posiciones_ + posiciones[i].position.x.ToString(CultureInfo.InvariantCulture) + ",";
				posiciones_ = posiciones_ + posiciones[i].position.y.ToString(CultureInfo.InvariantCulture) + ",";
				posiciones_ = posiciones_ + posiciones[i].position.z.ToString(CultureInfo.InvariantCulture);
			}
		}
		PlayerPrefs.SetString(slot+""+id+"posE",posiciones_);
	}
	//vidasenemigos
	public static void cargarVidasEne(int id){
		// Lives and unit types are two comma-separated lists under the same id and are read back
		// in step, index by index.
		string vidaEne = PlayerPrefs.GetString(slot+""+id+"vidaE","nulo");
		string tipoEne = PlayerPrefs.GetString(slot+""+id+"tipoE","nulo");
		if(vidaEne != "nulo"){
			string[] vidaSepara1 = vidaEne.Split(","[0]);
			string[] tipoVidaSepara1 = tipoEne.Split(","[0]);
			// Runs over the number of saved lives, so the types list needs at least as many
			// entries, and inteligeniaNPC.enemiHP and tipoUniRand must each hold that many.
			for(int i = 0; i < vidaSepara1.Length;i++){
				inteligeniaNPC.enemiHP[i] = int.Parse(vidaSepara1[i]);
				tipoUniRand[i] = int.Parse(tipoVidaSepara1[i]);
			}
		}
	}
	/// <summary>
	/// Saves the first cantidad lives and unit types in matching order. For example, lives 100, 50,
	/// 0 become "100,50,0", which cargarVidasEne splits back.
	/// </summary>
	public static void grabarVidasEne(int id,int[] enemiHP,int cantidad){
		string vidaEne = null;
		string tipoEne = null;
		for(int i = 0; i < cantidad; i++){
			if(i != cantidad-1){
				vidaEne = vidaEne + enemiHP[i] + ",";
				tipoEne = tipoEne + tipoUniRand[i] + ",";
			}else{
				vidaEne = vidaEne + enemiHP[i];
				tipoEne = tipoEne + tipoUniRand[i];
			}
		}
		PlayerPrefs.SetString(slot+""+id+"vidaE",vidaEne);
		PlayerPrefs.SetString(slot+""+id+"tipoE",tipoEne);
	}
}
