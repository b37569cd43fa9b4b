/*
 * Shows the cost of the next upgrade for slot areaPropiedades.mejoras[id] and performs that
 * upgrade. The level plus one multiplies the base prices. Update rebuilds the cost text every
 * frame but writes it to the font only when it changes, and it shows flecha with a blue shadow
 * when the shared totals cover the cost. subirLVL deducts the cost, raises and saves the level,
 * and informs mejoras and parent objects. Once the level passes 3, the object turns itself off.
 */
using UnityEngine;

public class lvlUP : MonoBehaviour {
	public int id;
	/// <summary>
	/// Base prices; the shown and charged costs are these values times the level plus one.
	/// </summary>
	public int mineral = 300;
	public int escamas = 100;
	public int marfil = 100;
	public GameObject animacion;
	public GameObject textLVL;
	public GameObject mejoras;
	public AudioClip lvlUPSound;
	
	private int mineral_ = 300;
	private int escamas_ = 100;
	private int marfil_ = 100;
	
	public GameObject textos;
	public GameObject flecha;
	
	private string texto;
	private string texto_;
	private exSpriteFont ex2dProperty;
	private exSpriteFont ex2dProperty2;
	private bool listo;
	private int mejora = 1;
	
	// Use this for initialization
	void  Start (){
		flecha.SendMessage("ponerID",id);
		mejora = areaPropiedades.mejoras[id] + 1;
		// Example: level 1 gives mejora 2, so the cost is 600 crystals, 200 scales and 200 ivory
		// with the default prices.
		mineral_ = mejora * mineral;
		escamas_ = mejora * escamas;
		marfil_ = mejora * marfil;
		ex2dProperty2 = textLVL.GetComponent(typeof(exSpriteFont)) as exSpriteFont;
		if(mejoras!=null)
			mejoras.SendMessage("actualizarLVL",mejora,SendMessageOptions.DontRequireReceiver);
		if(mejoras!=null)
			mejoras.SendMessage("actualizarTexto",id,SendMessageOptions.DontRequireReceiver);
		ex2dProperty = textos.GetComponent(typeof(exSpriteFont)) as exSpriteFont;
		if(areaPropiedades.mejoras[id] > 3)
			this.gameObject.SetActive(false);	
	}
	
	public virtual  void  subirLVL (){
		// Charges using the current mejora before the level is raised. No resource check happens
		// here; the arrow is active only while listo is true.
		areaPropiedades.cristales -= mineral * mejora;
		areaPropiedades.escamas -= escamas * mejora;
		areaPropiedades.marfil -= marfil * mejora;
		areaPropiedades.mejoras[id] += 1;
		mejora = areaPropiedades.mejoras[id]  + 1;
		mineral_ = mejora * mineral;
		escamas_ = mejora * escamas;
		marfil_ = mejora * marfil;
		areaPropiedades.grabarMejoras(id);
		this.SendMessageUpwards("lvlupp",SendMessageOptions.DontRequireReceiver);
		if(mejoras!=null)
			mejoras.SendMessage("actualizarLVL",mejora,SendMessageOptions.DontRequireReceiver);
		if(mejoras!=null)
			mejoras.SendMessage("actualizarTexto",id,SendMessageOptions.DontRequireReceiver);	
		if(areaPropiedades.mejoras[id] > 3)
			this.gameObject.SetActive(false);
	}
	
	public virtual  void  comprobarRecursos (){
		if(areaPropiedades.cristales >= mineral_ && areaPropiedades.escamas >= escamas_ && areaPropiedades.marfil >= marfil_)
			listo = true;
		else
			listo = false;
	}
	
	public virtual  void  crearString (){		
		comprobarRecursos();
		// Tests the base prices, not the scaled ones: a zero scale price lists only crystals, and
		// a zero ivory price drops the ivory line.
		if(escamas == 0)
			texto = mineral_ + " Crystals";
		else if(marfil == 0)
			texto = mineral_+ " Crystals \n" + escamas_ +" Scales";
		else
			texto = mineral_ + " Crystals \n" + escamas_ +" Scales \n"+ marfil_ +" Ivory";
		if(listo)
			texto += "\n \n"+"Ready for Upgrade"+"\n"+"Slide Up";
	}

	// Update is called once per frame
	void  Update (){
		crearString();
		// texto_ caches the last written text, so the font, shadow and arrow change only when the
		// string differs.
		if(texto != texto_)
		{
			ex2dProperty.text = texto;
			texto_ = texto;
			mejora = areaPropiedades.mejoras[id]+1;
			mineral_ = mejora * mineral;
			escamas_ = mejora * escamas;
			marfil_ = mejora * marfil;
			if(listo)
			{
				ex2dProperty.shadowColor = Color.blue;
				flecha.SetActive(true);
			}
			else
			{
				flecha.SetActive(false);
				ex2dProperty.shadowColor = Color.red;
			}	
		}
		
	}
}
