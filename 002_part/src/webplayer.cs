/*
 * Saves and loads game data through the hosting page. Page functions are called with
 * Application.ExternalCall, and their replies arrive in actualizarDatos. dataInicial(0) sends a
 * time-based hash; the first reply is stored as the player name and triggers dataInicial(1) for
 * the general data. The second reply is split on "&&&", and each section is stored by
 * colocarDatosMultiples. grabarTotal sends every section at once. A "retry" reply resends it after
 * five seconds, and Update loads the disconnect scene when a request stays unanswered past timer.
 */
using UnityEngine;
using System.Collections;

// Grabacion y recuperacion de datos
[System.Serializable]
public class webplayer : MonoBehaviour
{
public static webplayer web; // rerefencia
public static bool navegadorWeb; // true = navegador / false = editor

public static int dataCount = 0;// Llamda de envio datos
public static int maxCount = 9;// Cantidad maxima de envios
private int hashCode;
private bool peticionWeb;

public bool desconectar;
public void Start () {
DontDestroyOnLoad(this.gameObject);
PlayerPrefs.SetInt(areaPropiedades.slot+"actDey", 0);
web = this.gameObject.GetComponent<webplayer>();
navegadorWeb = true;
// Start resets the reply counter and sets maxCount to 2, replacing the field's initial 9.
dataCount = 0; maxCount = 2;
}

public void dataInicial(int numero)
{
 peticionWeb = true;
if(numero == 0)
{hashCode = System.DateTime.Now.Hour + System.DateTime.Now.Day + System.DateTime.Now.Second + System.DateTime.Now.Minute;

Application.ExternalCall("actualizarHash","hashCode"+"&&&"+hashCode);}
else if(numero == 1)
 Application.ExternalCall("pedirData","general"+"&&&"+hashCode);
 
// Each request gets a five-second deadline, which Update checks while peticionWeb is true.
timer = Time.time + 5;
}

public void dataRecivida(int numero, string data)
{
if(numero == 0)
{ areaPropiedades.nombre = data;
dataInicial(1);}
else if(numero == 1)
{
// Empty sections are kept, so a section's index i always matches its position in the reply.
string[] datas = data.Split (new string[]{"&&&"}, System.StringSplitOptions.None);

for(int i = 0; i < datas.Length; i++)
{colocarDatosMultiples(i,datas[i]);}}
}

public void colocarDatosMultiples(int numero, string data)
{
//------------------------ Vida
if(numero == 0)
{
string[] datasC = data.Split ('&');
for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split (',');

for(int k = 0; k < total.Length; k++)
{areaPropiedades.guardarData("hpP"+k, int.Parse(total[k]),i);}}
}
//-- Mejora -//
else if(numero == 1)
{string[] datasC = data.Split ('&');
for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split (',');

for(int k = 0; k < total.Length; k++)
{areaPropiedades.guardarData(k+"mJr", int.Parse(total[k]),i);}}
}
//-- MISION-//
else if(numero == 2)
{string[] datasC = data.Split ('&');
for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split (',');

// Each mission group must hold at least five comma-separated numbers.
areaPropiedades.guardarData("Cmis", int.Parse(total[0]),i);
areaPropiedades.guardarData("gr0", int.Parse(total[1]),i);
areaPropiedades.guardarData("ar0", int.Parse(total[2]),i);
areaPropiedades.guardarData("et0", int.Parse(total[3]),i);
areaPropiedades.guardarData("ro0", int.Parse(total[4]),i);}
}
//-- MERCENARIOS -//
else if(numero == 3)
{string[] datasC = data.Split ('$');
for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split ('&');
for(int k = 0; k < total.Length; k++)
{string[] us = total[k].Split (',');
areaPropiedades.guardarData(k+"MercY", int.Parse(us[0]),i);areaPropiedades.guardarData(k+"MercD", int.Parse(us[1]),i);areaPropiedades.guardarData(k+"MercH", int.Parse(us[2]),i);}}}
//-- MUERTES-//
else if(numero == 4)
{string[] datasC = data.Split ('$');
for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split ('&');
for(int k = 0; k < total.Length; k++)
{string[] us = total[k].Split (',');
areaPropiedades.guardarData("muertePlH"+k, int.Parse(us[0]),i);
areaPropiedades.guardarData("muertePlD"+k, int.Parse(us[1]),i);
areaPropiedades.guardarData("muertePlMin"+k, int.Parse(us[2]),i);}}}
//-- POSICION-//
else if(numero == 5)
{string[] datasC = data.Split ('$');
for(int i = 0; i < datasC.Length; i++){
areaPropiedades.guardarData("posP1",datasC[i]+"",i);}}
//--FOG-//
else if(numero == 6)
{string[] datasC = data.Split ('$');for(int i = 0; i < datasC.Length; i++){
string[] total = datasC[i].Split (',');
for(int k = 0; k < total.Length; k++){
areaPropiedades.guardarData("fg"+k, total[k], i);}}}
}

public void grabarTotal(){
// No new save is sent while a retry wait is pending.
if(!retrying){
// The hash goes first, followed by the sections in the same order colocarDatosMultiples numbers
// them, from 0 to 6.
string data = hashCode+"&&&"+ParseDatos.vidaParse()+"&&&"+ParseDatos.mejoraParse()+
"&&&"+ParseDatos.misionParse()+"&&&"+ParseDatos.mercenariosParse()+"&&&"+ParseDatos.muertesParse()+"&&&"+ParseDatos.posicionParse()+"&&&"+ParseDatos.fogParse();

Application.ExternalCall("actualizarDataUnity",data);
timer = Time.time + 5;
peticionWeb = true;
}}

public void grabarDatos(string campo, int data)
{
string ex = campo+"&&&"+data+"&&&"+hashCode;
}

public void grabarDatos(string campo, string data)
{
string ex = campo+"&&&"+data+"&&&"+hashCode;
}

//-- RECIBE LA RESPUESTA DEL SERVIDOR -//
public void actualizarDatos(string data)
{
// Any reply clears peticionWeb, which stops the disconnect check.
peticionWeb = false;
if(data != "retry")
{if(data != "desconected"){
dataCount += 1;
timer = Time.time + 5;

// Replies are numbered in order of arrival: the first goes to the name and the second to the
// general data; dataRecivida ignores later numbers.
dataRecivida(dataCount-1, data);
}
else{
this.desconectar = false;
Application.LoadLevel("desconected");}}
else
{timer = Time.time + 10;
retrying = true;
StartCoroutine(esperandoRetry(5));}
}

public IEnumerator esperandoRetry(object time)
{
yield return new WaitForSeconds(System.Convert.ToSingle(time));
retrying = false;
grabarTotal();}

public float timer;
public bool comenzar;
private bool retrying;

public void Update()
{
	// Example: timer is 12.0 and no reply has come by Time.time 12.1, with comenzar and
	// desconectar set. The disconnect scene loads, and desconectar is cleared so this runs once.
	if(comenzar && desconectar && peticionWeb && !(timer >= Time.time))
	{
	Application.LoadLevel("desconected");
	this.desconectar = false;
	}
}
}
