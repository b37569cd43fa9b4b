/*
 * Decides whether the item with index id is usable, from mission progress and a stored contract
 * end of year, day of year and hour read from areaPropiedades. colocarDatos loads that end time
 * and then takes one of three paths. Before the required mission it shows the requirement. Without
 * reentable it unlocks for good. With reentable it calls restablecimiento, which shows either the
 * renewal message or the time left. Those paths write the shared areaPropiedades.bloqueos[id] flag
 * and switch the restablecer object on or off.
 */
using UnityEngine;

//- Requerimientos para alquiler-//
[System.Serializable]
public class requerimientos : MonoBehaviour
{

private string texto;
public int mision = 0;
public GameObject restablecer;
public int id;
public bool reentable = false;

private string texto_;

private int yearAlquiler;
private int diaAlquiler;
private int horaAlquiler;

public void colocarDatos()
{
	yearAlquiler = areaPropiedades.cargarDatosRentaMercY(id);
	diaAlquiler = areaPropiedades.cargarDatosRentaMercD(id);
	horaAlquiler = areaPropiedades.cargarDatosRentaMercH(id);
	// A contract ending in a later year counts its day past this year's end, 365 days a year.
	if(yearAlquiler > System.DateTime.Now.Year) diaAlquiler += (yearAlquiler-System.DateTime.Now.Year)*365;
	
	// The item unlocks only when the current mission is strictly greater than mision, so mision 0
	// needs mission 1.
	if(areaPropiedades.mision > mision)
	{
		if(reentable)
		{
		int year = System.DateTime.Now.Year;
		int day = System.DateTime.Now.DayOfYear;
		int hour = System.DateTime.Now.Hour;
		
		// A later year counts as expired regardless of day; otherwise the day checks decide.
		if(year > yearAlquiler)
		{
		restablecimiento(true);}
		else if(day > diaAlquiler)
		{
		restablecimiento(true);}
		else if(day == diaAlquiler)
		{if(hour > horaAlquiler){
		restablecimiento(true);}else {restablecimiento(false);}}
		else {restablecimiento(false);}
		}
	
		else
		{ this.restablecer.SetActive(true);
		  areaPropiedades.bloqueos[id] = 1;
		  this.gameObject.SetActive(false);}}
		  
        else{
		texto = "Requirements: \n Complete mision " + (mision+1);
		exSpriteFont botonText = this.gameObject.GetComponent<exSpriteFont>();
		
		this.restablecer.SetActive(false);
		botonText.text = texto;
		botonText.ForceUpdateMesh(botonText.meshFilter.sharedMesh);}
}

public void restablecimiento(bool activar)
{int d_Restantes = 0, h_Restantes = 0;
// On expiry the flag goes to 0. Otherwise it is set to 1 and restablecer is shown, but only if it
// was 0.
if(activar)
	{
	areaPropiedades.bloqueos[id] = 0;
	texto = "You must renew the contract in the store";
	}
else
	{
	int day = System.DateTime.Now.DayOfYear;
	int hour = System.DateTime.Now.Hour;
	
	// Example: diaAlquiler 40, day 38, horaAlquiler 10, hour 15 gives 48+10-15 = 43 hours, which
	// is 1 day and 19 hours.
	d_Restantes = diaAlquiler - day;
	h_Restantes = 0;
		
	if(diaAlquiler > day){
	h_Restantes = (d_Restantes*24)+horaAlquiler - hour;
	d_Restantes = h_Restantes/24;
	h_Restantes -= d_Restantes*24;}
	else
	{d_Restantes = 0;
	 h_Restantes = horaAlquiler-hour;}
	
	texto = "Contract: \n "+d_Restantes+" days \n "+h_Restantes+" hours";
	if(areaPropiedades.bloqueos[id] == 0)
	{areaPropiedades.bloqueos[id] = 1;
	this.restablecer.SetActive(true);}
	}

// texto_ holds the last text written, so the label and shadow colour change only when the message
// differs.
if(texto != texto_)
{
exSpriteFont botonText = this.gameObject.GetComponent<exSpriteFont>();
botonText.text = texto;
if(!activar){botonText.shadowColor = Color.blue;}
else {botonText.shadowColor = Color.red;}
texto_ = texto;
}

}
}
