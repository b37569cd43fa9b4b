/*
 * While activo, ping-pongs the guiTexture colour between colorStart and colorEnd; deactivating
 * sets alpha to 0 immediately.
 */
using UnityEngine;

[System.Serializable]
public class colorPingPong : MonoBehaviour
{
	public Color colorStart;
	public Color colorEnd;
	public float duration;
	public bool activo;
	public colorPingPong()
	{
		duration = 1.0f;
		activo = true;
	}
	
	public virtual void activar (bool activar)
	{
		if(activar)activo=true;
		else{
			Color color = this.guiTexture.color;
			color.a = 0;
			this.guiTexture.color = color;
			activo = false;
		}
	}
	
	
	public virtual void Update ()
	{
		if(activo){
			// For example, with duration 1 at Time.time 1.25, t = 0.75, heading back toward
			// colorStart.
			float t = Mathf.PingPong(Time.time, duration) / duration;
			this.guiTexture.color = Color.Lerp(colorStart, colorEnd, t);
		}
		
	}
}
