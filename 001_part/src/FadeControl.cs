/*
 * Fades a child renderer's material tint alpha toward 1 after FadeON or toward 0 after FadeOFF,
 * easing lerp toward the target each frame. Within 0.1 of the target it snaps to it, hides the
 * renderer if the target is 0, and sends FadeEnd upward. Passing animated as false puts lerp on
 * the target, so the next Update finishes at once.
 */
using System;
[Serializable]
public class FadeControl : UnityEngine.MonoBehaviour 
{
    public UnityEngine.Color fadeColor;
    public float damping;
    private UnityEngine.Renderer render;
    private UnityEngine.Material mat;
    private float lerp;
    private float alpha;
    private bool fading;

    public FadeControl() {
        damping = 1;
    }
    public void Awake()
    {
        render = (UnityEngine.Renderer)this.GetComponentInChildren(typeof(UnityEngine.Renderer));
        if (render != null) mat = render.material;
    }
    public void Update()
    {
        if (fading && mat != null)
        {
            // Each frame covers the fraction 5*damping*deltaTime of the remaining gap; at damping
            // 1 and 60 fps that is about 8 percent.
            lerp = UnityEngine.Mathf.Lerp(lerp, alpha, 5 * damping * UnityEngine.Time.deltaTime);
            float diferencia = lerp - alpha;
            // Without this window the ease only approaches the target and would never reach it, so
            // FadeEnd would not be sent.
            if (diferencia > -0.1f && diferencia < 0.1f)
            {
                lerp = alpha;
                fading = false;
                if (alpha == 0 && render != null) render.enabled = false;
                SendMessageUpwards("FadeEnd", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            UnityEngine.Color color = fadeColor;
            color.a = lerp;
            // Also runs on the finishing frame, so the snapped alpha is what ends up in
            // _TintColor.
            mat.SetColor("_TintColor", color);
        }
    }
    public void FadeON(bool animated)
    {
        alpha = 1;
        fading = true;
        if (render != null) render.enabled = true;
        if (!animated) lerp = alpha;
    }
    public void FadeOFF(bool animated)
    {
        alpha = 0;
        fading = true;
        if (render != null) render.enabled = true;
        if (!animated) lerp = alpha;
    }
}
