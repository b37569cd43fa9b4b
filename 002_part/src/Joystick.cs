using UnityEngine;

/// <summary>
/// Movement input read by the characters. Keyboard mode: arrows or WASD, Control and the left mouse
/// button. Touch mode: a touch on this object's GUITexture pad, each axis from -1 to 1.
/// </summary>
[System.Serializable]
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public bool teclado;
	public bool ctrl;
	public bool mouse1;
	public bool presionandoTeclas;

	public virtual void setControl(bool teclado_)
	{
		teclado = teclado_;
	}

	public virtual void Update()
	{
		if (teclado)
		{
			position = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			presionandoTeclas = Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)
				|| Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D);
			ctrl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
			mouse1 = Input.GetKey(KeyCode.Mouse0);
		}
		else
		{
			position = Vector2.zero;
			Rect pad = guiTexture.GetScreenRect();
			for (int i = 0; i < Input.touchCount; i++)
			{
				Vector2 toque = Input.GetTouch(i).position;
				if (guiTexture.HitTest(toque))
				{
					position.x = Mathf.Clamp((toque.x - pad.center.x) / (pad.width / 2), -1, 1);
					position.y = Mathf.Clamp((toque.y - pad.center.y) / (pad.height / 2), -1, 1);
				}
			}
		}
	}
}
