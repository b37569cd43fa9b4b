/*
 * Makes a pickup drift toward the nearest living player within 7 units. Within 1 unit it adds
 * valor to the cristales, escamas or marfil total by tipo, saves minerals, plays a sound and
 * destroys itself. areaPropiedades.recogerInstantaneo selects whether players come from
 * inteligeniaNPC or misionFinal.
 */
using UnityEngine;
[System.Serializable]
public class cristalDistancia : MonoBehaviour
{
	
	public tipe tipo;
	public int valor= 10; 
	
	public bool instantaneo= false;
	
	public  virtual  void ponerValor(int valor_)
{
		valor= valor_;
}
	
	
	
	/// <summary>
	/// Returns the index of the closest entry whose vida is above 0, skipping nulls. 10000 means no
	/// entry qualified, and entries 1000000 or more away are never picked.
	/// </summary>
	public  virtual  int distanciasPlayer (GameObject[] presas, Transform cazador)
	{
		float menordist= 1000000;
		float distanciatemp;
		distanciatemp= 0;
		int pos= 10000;
		for (int i=0; i<presas.Length; i++){
			
			if( presas[i]== null)continue;
			characters carac= (characters) presas[i].GetComponent(typeof(characters));
			
			if(carac.vida<=0) continue;
			
			distanciatemp= Vector3.Distance(presas[i].transform.position,cazador.position);
			if(menordist > distanciatemp){
				menordist= distanciatemp;
				pos= i;
				
			}
		}
		
		
		
		return pos;
	}
	
	
	
	public  virtual  void Update ()
	{
		
		int posJugador=0;
		
		if(!areaPropiedades.recogerInstantaneo)
			posJugador= distanciasPlayer(inteligeniaNPC.jugadores,this.transform);
		else posJugador= distanciasPlayer(misionFinal.jugadores,this.transform);
		if(posJugador!= 10000){
			
			float distanciasL=0;
			
			if(!areaPropiedades.recogerInstantaneo)
				distanciasL=Vector3.Distance(this.transform.position,inteligeniaNPC.jugadores[posJugador].transform.position);
			else distanciasL= Vector3.Distance(this.transform.position,misionFinal.jugadores[posJugador].transform.position);
			
			
			// Moves at 15 units per second. The distance was measured before this move, so pickup
			// happens on the frame after it falls under 1.
			if(distanciasL < 7){
				if(!areaPropiedades.recogerInstantaneo)
					transform.position= Vector3.MoveTowards(transform.position,inteligeniaNPC.jugadores[posJugador].transform.position,15*Time.deltaTime);
				else transform.position= Vector3.MoveTowards(transform.position,misionFinal.jugadores[posJugador].transform.position,15*Time.deltaTime);
				
				if(distanciasL<1){
					
					switch(tipo){
						case tipe.cristal:
						areaPropiedades.cristales+=  valor;
						break;
						case tipe.escama:
						areaPropiedades.escamas+= valor;
						break;
						
						case tipe.marfil:
						areaPropiedades.marfil+=valor;
						break;
					}
					areaPropiedades.grabarminerales(false);
					
					EfectosEspeciales.efectosE.crearSonido(efectoSoud.cristales,this.transform.position);
					Destroy(this.gameObject);
				}
			}
			
		}
	}
	
	
	
	
	public  virtual  void OnCollisionEnter (Collision collision){
		// Touching an object tagged suelo removes the Rigidbody; every collision schedules
		// destruction 5 seconds later.
		if(collision.gameObject.tag=="suelo") Destroy(this.rigidbody);
		
		Destroy(this.gameObject,5);	
	}
}
