/*
 * Starts a RevMob session, shows a bottom banner, then loads the scene named by escena. Other
 * scripts reach it through the static RevMobControl to request full-screen ads or popups. Awake
 * fills the app id map before Start uses it. DontDestroyOnLoad keeps the object, and so the
 * session, alive through the scene change that Start triggers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class RevMobSampleAppJavaScript : MonoBehaviour
{
    /// <summary>
    /// Keyed by "Android" and "IOS" and filled in Awake from the two inspector fields, so edits to
    /// those fields after Awake are not picked up.
    /// </summary>
    private Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
    private  RevMob revmob;
    private RevMobBanner banner;
    private int count;
    public string AndroidID = "YOUR_REVMOB_ANDROID_APP_ID";
	public string IOSID = "YOUR_REVMOB_IOS_APP_ID";
    public string escena;

    [System.NonSerialized]
    public static RevMobSampleAppJavaScript RevMobControl;

    public virtual void Awake ()
    {
        APP_IDS["Android"] = AndroidID;
        APP_IDS["IOS"] = IOSID;
        DontDestroyOnLoad ( gameObject);
    }

    public virtual IEnumerator  Start (){
        // Until this line runs, RevMobControl is null, so callers such as a delayed full-screen
        // request depend on this Start having already run.
        RevMobControl = (RevMobSampleAppJavaScript) gameObject.GetComponent ( typeof(RevMobSampleAppJavaScript));

        Debug.Log( "[RevMob Sample App - JavaScript] Starting Session");
        revmob = RevMob.Start ( APP_IDS, "GameObject");

        /* Testing */
        if ( !object.ReferenceEquals(revmob, null))
           revmob.SetTestingMode ( RevMob.Test.DISABLED);
        /* End of Testing */

        yield return new WaitForSeconds (1);
        // Sequence is one second, then the banner, then one more second, then the scene load,
        // which is skipped only when escena is empty.
        show();
        
        yield return new WaitForSeconds (1);
	    if ( escena != string.Empty )
		  Application.LoadLevel ( escena);

    }

    public virtual void show(){
        if ( !object.ReferenceEquals(revmob, null) && revmob.IsDevice ())
        {
            Debug.Log ( "[RevMob Sample App - JavaScript] Show Banner");
            // Screen.width / 2 is integer division before conversion. With a width of 800, xrev is
            // 400 - 100 = 300, which centres the 200-wide banner.
            float xrev = Screen.width / 2;
            xrev -= 100;
            revmob.ShowBanner ( RevMob.Position.BOTTOM, (int) xrev, 20, 200,40);
            Debug.Log( "baner pequeño");
        }
    }

    public virtual void hide(){
        // Unlike show, this assumes Start has already set revmob.
        if ( revmob.IsDevice ())
        {
            Debug.Log ( "[RevMob Sample App - JavaScript] Remove Banner");
            revmob.HideBanner ();
        }
    }

    public virtual void showFullscreen ( ){
        Debug.Log ( "[RevMob Sample App - JavaScript] Show Fullscreen");
        // Shows an ad only on every fourth call. Starting from 0, three calls raise count to 3,
        // and the fourth finds count > 2, shows the ad and resets count to 0. The reset happens
        // even when no ad is shown because this is not a device.
        if ( count >2 )
        {
            if ( !object.ReferenceEquals(revmob, null) && revmob.IsDevice ())
            {
                RevMobFullscreen fullscreen = revmob.CreateFullscreen ();
                fullscreen.Show ();
                fullscreen = null;
            }
            count =0;
        }else
            count++;
    }

    public virtual void showPopup(){
        Debug.Log ( "[RevMob Sample App - JavaScript] Show Popup");
        // Assumes Start has already set revmob.
        if ( revmob.IsDevice ())
        {
            RevMobPopup popup = revmob.CreatePopup ();
            popup.Show ();
            popup = null;
        }
    }
	
    /// <summary>
    /// Each ad event handler below only writes a log line.
    /// </summary>
    public virtual void AdDidReceive ( object adUnitType){
        Debug.Log ( "[RevMob Sample App - JavaScript] Ad did received");
    }

    public virtual void AdDidFail ( object adUnitType){
        Debug.Log ( "[RevMob Sample App - JavaScript] Ad did fail");
    }

    public virtual void AdDisplayed ( object adUnitType){
        Debug.Log ( "[RevMob Sample App - JavaScript] Ad displayed");
    }

    public virtual void UserClickedInTheAd ( object adUnitType){
        Debug.Log ( "[RevMob Sample App - JavaScript] Ad clicked");
    }

    public virtual void UserClosedTheAd ( object adUnitType){
        Debug.Log ( "[RevMob Sample App - JavaScript] Ad closed");
    }
}
