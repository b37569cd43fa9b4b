/*
 * Moves a sprite by velocidad per second. While its local x is above posFinalX it fades in at 0.8
 * alpha per second. At or past that x it keeps moving while fading out at 2 per second, and the
 * object is destroyed when alpha reaches 0. Awake plays the animation with a random int from 0 to
 * 3, makes the sprite transparent, and scales velocidad by a random 0.5 to 1.3.
 */
using System;
[Serializable]
public class moverpos : UnityEngine.MonoBehaviour 
{
	public UnityEngine.Vector3 velocidad;
    private float posFinalX;
    private exSprite ex2DProp;
    private exSpriteAnimation animacion;

    public moverpos() {}
    public void Awake()
    {
		animacion = (exSpriteAnimation)gameObject.GetComponent(typeof(exSpriteAnimation));
		animacion.Play("murcielagoAni", UnityEngine.Random.Range(0,4));
		ex2DProp = (exSprite)gameObject.GetComponent(typeof(exSprite));
		UnityEngine.Color c = ex2DProp.color;
		c.a = 0;
		ex2DProp.color = c;
		velocidad *= UnityEngine.Random.Range(0.5f,1.3f);
	}
	/// <summary>
	/// posFinalX is 0 until this is called, so a sprite starting at or left of x 0 with alpha 0 is
	/// destroyed on its first Update.
	/// </summary>
	public void posFinal(int id) => posFinalX = id;
	public void Update() 
    {
        if (posFinalX < transform.localPosition.x)
        {
			if (ex2DProp.color.a < 1)
			{
				UnityEngine.Color c = ex2DProp.color;
				c.a += 0.8f * UnityEngine.Time.deltaTime;
				ex2DProp.color = c;
			}
			transform.localPosition += velocidad * UnityEngine.Time.deltaTime;
		} 
		else if (ex2DProp.color.a > 0)
		{
			transform.localPosition += velocidad * UnityEngine.Time.deltaTime;
			UnityEngine.Color c = ex2DProp.color;
			c.a -= 2 * UnityEngine.Time.deltaTime;
			ex2DProp.color = c;
		} 
		else 
		{
			Destroy(gameObject);
		}
	}
}
