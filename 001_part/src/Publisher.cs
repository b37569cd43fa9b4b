/*
 * Decides once per install whether to run the startup ad. If the saved flag is unset, it requests
 * a remote file. A successful response saves the flag, sets the static disabled switch, destroys
 * the object and shows an interstitial. Any error starts run instead, and once the flag is saved
 * later launches destroy the object immediately.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Publisher : MonoBehaviour
{
    [System.NonSerialized]
    public static bool disabled = false;
    private readonly string KEY = "pu6l1sh3rfr33";

    public virtual void Awake (){
        DontDestroyOnLoad ( gameObject);
    }

    public virtual void Start (){
        if (PlayerPrefs.GetInt(KEY, 0) == 0) StartCoroutine  ( validate());
        else {
            disabled= true;
            Destroy ( gameObject);
        }
    }

    public virtual IEnumerator  validate (){
        WWW _www = null;
        _www = new WWW ( "http://www.studio.example/unlock/free.txt");
        yield return _www;
        // Only a response with a null error counts as success, and isDone is already true once the
        // yield on the WWW returns.
        if (_www.isDone && (_www.error == null)){
            PlayerPrefs.SetInt ( KEY, 1);
            PlayerPrefs.Save();
            disabled= true;
            Destroy ( gameObject);
            InterstitialControl.ShowAd();
        }
        else
        {
            StartCoroutine  ( run());
        }
    }

    public virtual IEnumerator  run (){
        if (Application.platform == RuntimePlatform.Android) {
            AdunionUnityIns.Instance.InitAdunionInsCs();
            yield return new WaitForSeconds(0.5f);
            AdunionUnityIns.Instance.ShowFullScreenAdCs("gamestart");
        }
        // Destroy(this) removes only this component, while the success branch destroys the whole
        // GameObject kept alive by DontDestroyOnLoad.
        Destroy ( this);
    }
    public virtual void Main (){}
}
