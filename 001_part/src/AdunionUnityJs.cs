/*
 * Copies the inspector flag letang_ into a static field in Awake. On Android with that flag set,
 * Awake initialises the AdunionUnityIns.Instance singleton, and Start shows the full-screen ad
 * keyed "gamestart" half a second later. OnGUI draws a column of full-width test buttons, each 80
 * pixels tall and 90 apart, and each calls a banner or full-screen method on the same singleton.
 * Start reads the static flag that Awake sets, so Unity's Awake-before-Start order is what makes
 * the check work.
 */
using System;
[Serializable]
public class AdunionUnityJs : UnityEngine.MonoBehaviour 
{
    public bool letang_;
    [NonSerialized]
    public static bool letang;

    public AdunionUnityJs() {}
    public void Awake() 
    {
            letang = letang_;
			if (letang && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
				AdunionUnityIns.Instance.InitAdunionInsCs();
    }

    /// <summary>
    /// Declared as an IEnumerator so Unity runs it as a coroutine, which lets it wait 0.5 seconds
    /// after Awake's init call before requesting the start ad.
    /// </summary>
    public System.Collections.IEnumerator Start() {
        if (letang && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
            yield return new UnityEngine.WaitForSeconds(0.5f);
            AdunionUnityIns.Instance.ShowFullScreenAdCs("gamestart");
        }
    }

    /// <summary>
    /// The button call comes first in each condition, so every button is drawn on every platform
    /// but acts only on Android; letang is not checked here. The banner buttons pass 1 or 6 to
    /// ShowBannerAdCs.
    /// </summary>
    public void OnGUI() {
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, 80), "Show start") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.ShowBannerAdCs(1);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 90, UnityEngine.Screen.width, 80), "close ad") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.CloseBannerAdCs();
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 180, UnityEngine.Screen.width, 80), "Show game exit ad") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.ShowFullScreenAdCs("gameexit");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 270, UnityEngine.Screen.width, 80), "Show game gift") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.ShowFullScreenAdCs("gamegift");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 360, UnityEngine.Screen.width, 80), "Show game default") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.ShowFullScreenAdCs("gamedefault");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 450, UnityEngine.Screen.width, 80), "Show banner ad") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.ShowBannerAdCs(6);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 540, UnityEngine.Screen.width, 80), "Close banner ad") && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            AdunionUnityIns.Instance.CloseBannerAdCs();
	}
}
