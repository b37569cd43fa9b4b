/*
 * Loads the scene named in scene on Start, so the scene holding it passes straight on to that one.
 */
using System;
[Serializable]
public class LoadScene : UnityEngine.MonoBehaviour 
{
    public string scene;

    public LoadScene() {}

    public void Start() => UnityEngine.Application.LoadLevel(scene);
}
