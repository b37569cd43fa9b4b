/*
 * Sets five store labels once at Start, in Spanish when LanguageControl.language is Spanish and in
 * English for any other language.
 */
using UnityEngine;

public class StoreLanguage : MonoBehaviour {
	public exSpriteFont text1;
	public exSpriteFont text2;
	public exSpriteFont text3;
	public exSpriteFont text4;
	public exSpriteFont text5;
	
	void Start () {
		if (LanguageControl.language == SystemLanguage.Spanish) {
			setText(text1, "Puedo darte 50 monedas a cambio");
			setText(text2, "UN DIA");
			setText(text3, "UNA SEMANA");
			setText(text4, "Restante:");
			setText(text5, "ALQUILA UN\nMERCENARIO");
		}
		else {
			setText(text1, "I can give you 50 coins in exchange");
			setText(text2, "ONE DAY");
			setText(text3, "ONE WEEK");
			setText(text4, "Days Left:");
			setText(text5, "RENT A\nMERCENARY");
		}
	}
	
	void setText(exSpriteFont spriteFont, string msg) {
		spriteFont.text = msg;
		// Rebuilds the mesh so the new string shows; an unassigned label field throws here.
		spriteFont.ForceUpdateMesh(spriteFont.meshFilter.sharedMesh);
	}
}
