/*
 * Turns mouse presses, or touch fed in through CheckTouch, on a collider into OnPush, OnRelease
 * and OnButton messages sent up the hierarchy. It swaps the child sprite between a normal and an
 * active atlas frame and can shrink the object while it is held. A handler acts only when
 * activated is true and locked is false. The static pushed flag is shared by every instance: any
 * handled press sets it and LateUpdate clears it, so it marks a press handled in the current
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class OnMouseEvents : MonoBehaviour
{
	public string id;
	public string normalTexture;
	public string activeTexture;
	public bool scaleDown;
	[HideInInspector]
	public bool mouseDown = false;
	[HideInInspector]
	private exPlane sprite;
	private Transform trans;
	private float scale;
	private bool activated;
	private bool locked;
	private int touchID;
	[HideInInspector]
	public Vector2 touchPosition;
	[System.NonSerialized]
	public static bool pushed;
	public virtual void Awake ()
	{
		sprite = (exPlane)GetComponentInChildren (typeof(exPlane));
		trans = transform;
		SetTexture (normalTexture);
		trans.localScale = new Vector3 (1, 1, 1);
		scale = 1;
		activated = true;
		touchID = -1;
	}

	public virtual void Update ()
	{
		touchPosition = Input.mousePosition;
		// While the button is held, OnPush is sent again every frame, not just on the press.
		if (mouseDown)
			SendMessageUpwards ("OnPush", this, SendMessageOptions.DontRequireReceiver);
		
		
		if (scaleDown) {
			// HACK: directly accessing Transform.localScale.x,y,z only change x which is tinted boo's limitation
			float scalec = Mathf.Lerp (trans.localScale.x, scale, 15 * Time.deltaTime);
			trans.localScale = new Vector3 (scalec, scalec, 1);
		}
	}

	/// <summary>
	/// Manual touch check for callers that feed touch input. Returns true only when the ray hits
	/// this collider, and a release anywhere still ends the press and restores the normal texture.
	/// </summary>
	public virtual bool CheckTouch (bool buttonDown, bool buttonUp, Vector2 position)
	{
		bool touched = false;
		
		if (buttonDown || buttonUp) {
			Camera camera = sprite == null ? Camera.main : sprite.renderCamera;				
			Ray ray = camera.ScreenPointToRay (position);
			RaycastHit hit;
			// Only hits within 1100 units count; the ray comes from the sprite's render camera, or
			// from the main camera when there is no sprite.
			if (collider.Raycast (ray, out hit, 1100)) {
				touched = true;
				touchPosition = position;
				
				if (buttonUp)
					OnMouseUpAsButton ();
				else
					OnMouseDown ();
			}
			
			if (buttonUp) {
				SetTexture (normalTexture);
				mouseDown = false;
				scale = 1;
			}
		}
		return touched;
	}

	public virtual void LateUpdate ()
	{
		pushed = false;
	}

	public virtual void OnMouseDown ()
	{
		if (activated && !locked) {
			pushed = true;
			SendMessageUpwards ("OnPush", this, SendMessageOptions.DontRequireReceiver);
			SetTexture (activeTexture);
			if (scaleDown)
				scale = 0.95f;
			mouseDown = true;
		}
	}

	public virtual void OnMouseUp ()
	{
		if (activated && !locked) {
			pushed = true;
			mouseDown = false;
			SendMessageUpwards ("OnRelease", this, SendMessageOptions.DontRequireReceiver);
			SetTexture (normalTexture);
			scale = 1;
		}
	}

	public virtual void OnMouseExit ()
	{
	}
	
	public virtual void OnMouseEnter ()
	{
	}
	
	public virtual void SetTexture (string texture)
	{
		if (texture != null && texture.Length > 0) {
			// Frames change only when the child plane is an exSprite; a null or empty name does
			// nothing.
			exSprite sprite2D = sprite as exSprite;
			if (sprite2D != null)
				sprite2D.SetSprite (sprite2D.atlas, sprite2D.atlas.GetIndexByName (texture), false);
		}
	}

	public virtual void OnMouseUpAsButton ()
	{
		if (activated && !locked) {
			pushed = true;
			mouseDown = false;
			SendMessageUpwards ("OnButton", this, SendMessageOptions.DontRequireReceiver);
			SetTexture (normalTexture);
			scale = 1;
		}
	}

	public virtual void EnableButtons ()
	{
		activated = true;
	}

	public virtual void DisableButtons ()
	{
		activated = false;
	}

	public virtual void LockButtons ()
	{
		locked = true;
	}

	public virtual void UnlockButtons ()
	{
		locked = false;
	}
}
