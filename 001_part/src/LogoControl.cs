/*
 * Drives the logo scene through FadeControl messages. Start sends FadeON to fade and FadeOFF to
 * logo without animation. Each FadeEnd that reaches this object then moves state on one step: fade
 * is animated off and the AudioSource plays, then logo is animated on, then Splash loads.
 * RequireComponent ensures the AudioSource that audio uses exists.
 */
using System;
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
[Serializable]
public class LogoControl : UnityEngine.MonoBehaviour 
{
    public UnityEngine.GameObject fade;
    public UnityEngine.GameObject logo;
    private int state;

    public LogoControl() {}
    public void Start()
    {
        state = 0;
        fade.SendMessage("FadeON", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        logo.SendMessage("FadeOFF", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Unity runs a message handler that returns IEnumerator as a coroutine. When fade and logo sit
    /// below this object, their two instant fades from Start each end on their first Update and
    /// send FadeEnd. That uses up states 0 and 1, and state 0 has no case.
    /// </summary>
    public System.Collections.IEnumerator FadeEnd()
    {
        // state is raised as it is read, so a FadeEnd that arrives during a step's waits takes the
        // next step.
        switch (state++)
        {
            case 1:
                yield return new UnityEngine.WaitForSeconds(1);
                fade.SendMessage("FadeOFF", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                yield return new UnityEngine.WaitForSeconds(1);
                audio.Play();
                break;
            case 2:
                yield return new UnityEngine.WaitForSeconds(2);
                logo.SendMessage("FadeON", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                break;
            case 3:
				yield return new UnityEngine.WaitForSeconds(0.5f);
				UnityEngine.Application.LoadLevel("Splash");
                break;
        }
    }
}
