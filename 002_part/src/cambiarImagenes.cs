/*
 * Swaps the exSprite image on this object to an atlas entry named after a character id. Start
 * shows the name for id 4, and the primary and secondary methods act only when primario matches
 * their role.
 */
using UnityEngine;
[System.Serializable]
public class cambiarImagenes : MonoBehaviour {
	public bool primario;
	int index;
	exSprite ex2D;
	public virtual void  Start (){
		ex2D = (exSprite) gameObject.GetComponent(typeof(exSprite));
		// find the index of the sprite with this name.
		index = ex2D.atlas.GetIndexByName(idPersonajes(4));
		ex2D.SetSprite(ex2D.atlas, index, true);
		
	}
	/// <summary>
	/// Ids 0 to 4 map to names; any other id, or an object that is not a boxed int, leaves the
	/// result null.
	/// </summary>
	public virtual string  idPersonajes ( object id  ){
		string nombrePersonaje= null;
		switch (id) {
		case 0:
			nombrePersonaje= "soldado";
			break;
		case 1:
			nombrePersonaje= "Desgal";
			break;
		case 2:
			nombrePersonaje= "Cendala";
			break;
		case 3:
			nombrePersonaje= "robot";
			break;
		case 4:
			nombrePersonaje= "marcoSegundario";
			break;
		}     
		return nombrePersonaje;
	}
	public virtual void  cambiarPersonajePrimario ( int id  ){
		if(primario) {
			ex2D = (exSprite) gameObject.GetComponent(typeof(exSprite));
			index = ex2D.atlas.GetIndexByName(idPersonajes(id));
			ex2D.SetSprite(ex2D.atlas, index, true);
		}
	}
	public virtual void  cambiarPersonajeSegundario ( int id  ){
		if(!primario) {
			ex2D = (exSprite) gameObject.GetComponent(typeof(exSprite));
			index = ex2D.atlas.GetIndexByName(idPersonajes(id));
			ex2D.SetSprite(ex2D.atlas, index, true);
		}
	}
}
