/*
 * Fades an exSprite in from transparent after empezarTime seconds; with texto set, it fades both
 * gradient colors of an exSpriteFont instead. With apgando set, it fades the sprite out again four
 * seconds later. Start sets the timing through the apagar flag, and Update changes alpha by frame
 * time.
 */
using UnityEngine;
using System.Collections;

public class prenderX2D : MonoBehaviour {
	public float empezarTime = 4;
	public bool apgando;
	public bool texto;	
	private exSprite propiedades;
	private exSpriteFont propiedadesF;
	/// <summary>
	/// Starts true, so Update does nothing until Start clears it. The exception is when apgando is
	/// set: then the fade-out branch already runs during the wait.
	/// </summary>
	private bool apagar = true;
	
	// Use this for initialization
	IEnumerator Start () 
	{
		if(!texto)
		{
			propiedades = (exSprite)GetComponent(typeof(exSprite));
			Color color = propiedades.color;
			color.a = 0;
			propiedades.color = color;
		}
		else
		{
			propiedadesF = (exSpriteFont)GetComponent(typeof(exSpriteFont));
			Color colorBot = propiedadesF.botColor;
			colorBot.a = 0;
			propiedadesF.botColor = colorBot;
			Color colorTop = propiedadesF.topColor;
			colorTop.a = 0;
			propiedadesF.topColor = colorTop;
		}
		yield return new WaitForSeconds(empezarTime);
		// Zeroing alpha again after the wait undoes whatever the fade-out branch subtracted while
		// apagar was still true.
		if(!texto)
		{
			Color color = propiedades.color;
			color.a = 0;
			propiedades.color = color;
		}
		else
		{
			Color colorBot = propiedadesF.botColor;
			colorBot.a = 0;
			propiedadesF.botColor = colorBot;
			Color colorTop = propiedadesF.topColor;
			colorTop.a = 0;
			propiedadesF.topColor = colorTop;
		}
		apagar = false;
		if(apgando)
		{
			yield return new WaitForSeconds(4);
			apagar = true;
		}
	}
	
	// Update is called once per frame
	void  Update () {
		if(!apagar)
		{
			if(!texto)
			{
				Color color = propiedades.color;
				// At 0.3 per second, four seconds of fade-in add 1.2 to alpha.
				color.a += 0.3f * Time.deltaTime;
				propiedades.color = color;
			}
			else
			{
				Color colorBot = propiedadesF.botColor;
				colorBot.a += 0.3f * Time.deltaTime;
				propiedadesF.botColor = colorBot;
				Color colorTop = propiedadesF.topColor;
				colorTop.a += 0.3f * Time.deltaTime;
				propiedadesF.topColor = colorTop;
			}
		}
		else if(apgando)
		{
			if(!texto)
			{
				Color color = propiedades.color;
				color.a -= 0.45f * Time.deltaTime;
				propiedades.color = color;
			}
			else
			{
				Color colorBot = propiedadesF.botColor;
				colorBot.a -= 0.45f * Time.deltaTime;
				propiedadesF.botColor = colorBot;
				Color colorTop = propiedadesF.topColor;
				colorTop.a -= 0.45f * Time.deltaTime;
				propiedadesF.topColor = colorTop;
			}
		}
		
	}
}
