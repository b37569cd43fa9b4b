using UnityEngine;

/// <summary>
/// Shows one resource total. It only rewrites the GUIText when the value differs from the last one
/// shown.
/// </summary>
public class mineralContador : MonoBehaviour {
	public tipos tipo;
	/// <summary>
	/// Starts at a value no total can have, so the first Update always writes the total.
	/// </summary>
	private int cantidad_ = int.MinValue;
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
