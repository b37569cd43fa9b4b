// Stand-ins for the three ad SDKs (Adunion, MoPub, RevMob). Ad services are not rebuilt: every
// call is recorded in Host.AdCalls and nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public class AdunionUnityIns
{
    public static readonly AdunionUnityIns Instance = new AdunionUnityIns();
    public void InitAdunionInsCs() => Host.AdCalls.Add("Adunion.Init");
    public void ShowFullScreenAdCs(string place) => Host.AdCalls.Add("Adunion.FullScreen " + place);
    public void ShowBannerAdCs(int place) => Host.AdCalls.Add("Adunion.Banner " + place);
    public void CloseBannerAdCs() => Host.AdCalls.Add("Adunion.CloseBanner");
}

public static class MoPubControl
{
    public static void Show() => Host.AdCalls.Add("MoPub.Show");
    public static void Hide() => Host.AdCalls.Add("MoPub.Hide");
}

public static class InterstitialControl
{
    public static void ShowAd() => Host.AdCalls.Add("MoPub.Interstitial");
}

public class RevMobBanner { }
public class RevMobFullscreen { public void Show() => Host.AdCalls.Add("RevMob.Fullscreen"); }
public class RevMobPopup { public void Show() => Host.AdCalls.Add("RevMob.Popup"); }

public class RevMob
{
    public enum Test { DISABLED, WITH_ADS, WITHOUT_ADS }
    public enum Position { BOTTOM, TOP }
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        Host.AdCalls.Add("RevMob.Start " + appIds["Android"] + " " + appIds["IOS"]);
        return new RevMob();
    }
    public void SetTestingMode(Test mode) => Host.AdCalls.Add("RevMob.Testing " + mode);
    public bool IsDevice() => Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    public void ShowBanner(Position position, int x, int y, int w, int h) => Host.AdCalls.Add($"RevMob.Banner {position} {x} {y} {w} {h}");
    public void HideBanner() => Host.AdCalls.Add("RevMob.HideBanner");
    public RevMobFullscreen CreateFullscreen() => new RevMobFullscreen();
    public RevMobPopup CreatePopup() => new RevMobPopup();
}
