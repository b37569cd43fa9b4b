using UnityEngine;

/// <summary>
/// Shows the selected hero's magic, as inteligeniaNPC and misionFinal send it to the controls.
/// </summary>
public class magiaContador : MonoBehaviour {
	public virtual void ponerMagia(int magia){
		this.guiText.text = magia + string.Empty;
	}
}
