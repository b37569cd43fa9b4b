/*
 * Animates a clickable object's scale and reports clicks. Hovering grows it toward 110 percent and
 * leaving shrinks it back. A click drops it to the original size, and 0.1 s later it grows again
 * if the pointer is still over it. FixedUpdate moves the scale 0.05 per step toward actualSize.
 * When a click's animation finishes in state 2, it sends menu upward with accion. estadoBoton 0 is
 * idle, 1 means moving or holding, and 2 means finishing.
 */
using System;
[Serializable]
public class button : UnityEngine.MonoBehaviour 
{

    public UnityEngine.Texture2D OverTexture;
    private UnityEngine.Texture2D textura;
    private int id;

    public UnityEngine.GameObject actioned;
    public string accion;
    private bool actioned_;
    private UnityEngine.Vector3 sizeOriginal;
    private UnityEngine.Vector3 sizeAugmented;
    private UnityEngine.Vector3 actualSize;
    private int estadoBoton;
    private float distance;
    private UnityEngine.GameObject cursor_;

    public button() 
    {
    }
    public void Start()
    {
        cursor_ = UnityEngine.GameObject.Find("mouseCursor");
        sizeOriginal.x = this.gameObject.transform.localScale.x;
        sizeOriginal.y = this.gameObject.transform.localScale.y;
        sizeOriginal.z = this.gameObject.transform.localScale.z;
        // Example: a scale of (2, 2, 1) gives (2.2, 2.2, 1.1).
        sizeAugmented.x = sizeOriginal.x * 110 / 100;
        sizeAugmented.y = sizeOriginal.y * 110 / 100;
        sizeAugmented.z = sizeOriginal.z * 110 / 100;
    }
    public void OnMouseUpAsButton() => StartCoroutine(Action());

    public void OnMouseEnter()
    {
        actualSize = sizeAugmented;
        estadoBoton = 1;
		if (cursor_ != null)
			cambiarMouse.mouseCur.mouseOver();
    }
    public void OnMouseExit()
    {
        actualSize = sizeOriginal;
		if (cursor_ != null)
			cambiarMouse.mouseCur.mouseExit();
        estadoBoton = 2;
    }
    public void OnMouseUp()
    {
    }
    public void NormalMouse() => this.gameObject.transform.localScale = sizeOriginal;
    public System.Collections.IEnumerator Action()
    {
        actioned_ = true;
        actualSize = sizeOriginal;
        estadoBoton = 1;
        yield return new UnityEngine.WaitForSeconds(0.1f);
        // If the pointer left during the wait, OnMouseExit has already set state 2 and the
        // original size, so the click completes at that size; otherwise the button grows again and
        // finishes enlarged.
        if (estadoBoton != 2 && estadoBoton != 0)
        {
            actualSize = sizeAugmented;
            estadoBoton = 2;
        }
    }
    public void FixedUpdate()
    {
        if (estadoBoton != 0)
        {

            this.gameObject.transform.localScale = UnityEngine.Vector3.MoveTowards(this.gameObject.transform.localScale, actualSize, 0.05f);

            // Exact equality holds here because MoveTowards returns the target itself once it is
            // within the step.
            if (estadoBoton == 2 && this.gameObject.transform.localScale == actualSize)
            {
                estadoBoton = 0;
                // Only Action sets actioned_, so hover animations that end in state 2 send
                // nothing.
                if (actioned_) SendMessageUpwards("menu", accion, UnityEngine.SendMessageOptions.DontRequireReceiver);
                actioned_ = false;
            }
        }
    }
}
