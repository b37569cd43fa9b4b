using UnityEngine;
using System.Collections;

[System.Serializable]
public class autoshow : MonoBehaviour
{
    public virtual IEnumerator  Start (){
        // A three-second delay before the request; RevMobControl must have been set by then or
        // this call fails.
        yield return new WaitForSeconds (3);
        RevMobSampleAppJavaScript.RevMobControl.showFullscreen();

    }
    public virtual void Update (){
    }
}
