/*
 * Keeps one cursor object alive across scenes and reachable through the static mouseCur. On the
 * macOS player, editor and web player, hovering a button hides the system cursor, and OnGUI draws
 * overCursor at the pointer instead. On other platforms teclado stays false, so mouseOver,
 * mouseExit and OnGUI do nothing.
 */
using System;
[Serializable]
public class cambiarMouse : UnityEngine.MonoBehaviour 
{
    public UnityEngine.Texture2D overCursor;
    [NonSerialized]
    public static cambiarMouse mouseCur;

    public UnityEngine.GameObject[] botones;
    public float posY;
    public float posX;

    private bool teclado;
    private UnityEngine.Texture cursorImage;
    private UnityEngine.Texture2D normalCursor;

    public cambiarMouse() {
        posY = 7.46f;
        posX = 6.34f;
    }
    public void Awake() 
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer) teclado = true;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) teclado = true;
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer) teclado = true;

        // button reaches this instance through the static field; an instance awoken later replaces
        // it.
        mouseCur = (cambiarMouse)this.gameObject.GetComponent(typeof(cambiarMouse));
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }
    public void Start()
    {
        cursorImage = normalCursor;
        UnityEngine.Screen.showCursor = true;
    }
    public void mouseOver()
    {
        if (teclado) {
            cursorImage = overCursor;
            UnityEngine.Screen.showCursor = false;
        }
    }
    public void mouseExit()
    {
        if (teclado) {
            cursorImage = normalCursor;
            UnityEngine.Screen.showCursor = true;
        }
    }
    public void OnGUI()
    {
        if (teclado)
        {
            UnityEngine.Vector3 pos = UnityEngine.Input.mousePosition;
            if (cursorImage != null)
            {
                // GUI space grows downward while mousePosition counts from the bottom, so y is
                // flipped against Screen.height, and posX and posY offset the image. Pointer (100,
                // 300) on a 768-high screen draws at (93.66, 460.54).
                UnityEngine.Rect rect = new UnityEngine.Rect(pos.x - posX, UnityEngine.Screen.height - pos.y - posY, cursorImage.width, cursorImage.height);
                UnityEngine.GUI.Label(rect, cursorImage);
            }
        }
    }
}
