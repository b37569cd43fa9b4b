/*
 * Routes static banner show and hide requests: when Publisher.disabled is true they go to a
 * separate control class, otherwise to the ad singleton on Android only. Awake keeps the host
 * object alive across scene loads.
 */
using System;
[Serializable]
public class BannerControl : UnityEngine.MonoBehaviour 
{
    public BannerControl() {}

    public static void Show()
    {
        if (Publisher.disabled) MoPubControl.Show();
        else
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
				AdunionUnityIns.Instance.ShowBannerAdCs(1);
    }

    public static void Hide()
    {
        if (Publisher.disabled) MoPubControl.Hide();
        else
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
				AdunionUnityIns.Instance.CloseBannerAdCs();
    }

    public void Awake()
    {
		 UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}
}
