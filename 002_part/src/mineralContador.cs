using UnityEngine;

/// <summary>
/// Shows one resource total. It only rewrites the GUIText when the value differs from the last one
/// shown.
/// </summary>
public class mineralContador : MonoBehaviour {
	public tipos tipo;
	/// <summary>
	/// Starting at 100 means a real total of exactly 100 is never written until it changes.
	/// </summary>
	private int cantidad_ = 100;
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
		switch(tipo)
		{
		case tipos.cristal:
			if(cantidad_ != areaPropiedades.cristales)
			{
				this.guiText.text = areaPropiedades.cristales+ string.Empty;
				cantidad_ = areaPropiedades.cristales;
			}
			break;
		case tipos.escamas:
			if(cantidad_ != areaPropiedades.escamas)
			{
				this.guiText.text = areaPropiedades.escamas+ string.Empty;
				cantidad_ = areaPropiedades.escamas;
			}
			break;
		case tipos.marfil:
			if(cantidad_ != areaPropiedades.marfil)
			{
				this.guiText.text = areaPropiedades.marfil+ string.Empty;
				cantidad_ = areaPropiedades.marfil;
			}
			break;
		}
	}
}
