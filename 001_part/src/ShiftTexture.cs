/*
 * Scrolls the main texture of this object's renderer by subtracting damping units per second from
 * its UV offset, along x, y or both as direction chooses. Start caches the renderer's material
 * instance, so the scroll changes only this renderer. Any other direction value leaves the offset
 * unchanged.
 */
using System;
[Serializable]
public class ShiftTexture : UnityEngine.MonoBehaviour 
{
    public ScrollDirection direction;
    public bool reverse;
    public float damping;

    private UnityEngine.Material mat;
    public ShiftTexture() {
        damping = 1;
    }
    public void Start()
    {
        UnityEngine.Renderer render = (UnityEngine.Renderer)GetComponent(typeof(UnityEngine.Renderer));
        mat = render.material;
    }
    public void Update()
    {
        if (mat != null)
        {
            // Scaling by deltaTime keeps the speed independent of frame rate: damping 0.5 at 50
            // fps moves 0.01 per frame, one full repeat every 2 seconds.
            float value = damping * UnityEngine.Time.deltaTime;
            UnityEngine.Vector2 offset;
            switch (direction)
            {

                case ScrollDirection.LeftToRight:
                    offset = mat.mainTextureOffset;
                    offset.x = offset.x - value;
                    mat.mainTextureOffset = offset;
                    break;

                case ScrollDirection.DownToUp:
                    offset = mat.mainTextureOffset;
                    offset.y = offset.y - value;
                    mat.mainTextureOffset = offset;
                    break;

                // The offset is read again after the x write, so both axes move by the same value
                // each frame.
                case ScrollDirection.LeftToRightAndDownToUp:
                    offset = mat.mainTextureOffset;
                    offset.x = offset.x - value;
                    mat.mainTextureOffset = offset;
                    offset = mat.mainTextureOffset;
                    offset.y = offset.y - value;
                    mat.mainTextureOffset = offset;
                    break;

            }
        }
    }
}
