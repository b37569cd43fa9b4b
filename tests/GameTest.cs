using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and the game's statics as at load.
/// </summary>
public abstract class GameTest
{
    static System.Collections.Generic.Dictionary<FieldInfo, object> atLoad;

    protected GameTest()
    {
        Host.Reset();
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        if (atLoad == null)
        {
            atLoad = new System.Collections.Generic.Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(areaPropiedades).Assembly.GetTypes())
                if (!t.Name.Contains('<') && !t.IsGenericTypeDefinition)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) atLoad[f] = f.GetValue(null);
        }
        foreach (var (f, value) in atLoad) f.SetValue(null, value is Array a ? a.Clone() : value);
    }

    /// <summary>A scene object. A root starts inactive, so that fields can be set before Awake
    /// runs on SetActive(true); a child follows its root.</summary>
    protected static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>A sprite-font label, as the dialog boxes and HUD texts use.</summary>
    protected static exSpriteFont Label(string name, GameObject parent = null)
    {
        GameObject go = parent == null ? new GameObject(name) : Make(name, parent);
        return go.AddComponent<exSpriteFont>();
    }

    protected static Renderer WithRenderer(GameObject go, int materials = 1)
    {
        Renderer r = go.AddComponent<Renderer>();
        r.sharedMaterials = new Material[materials];
        for (int i = 0; i < materials; i++) r.sharedMaterials[i] = new Material();
        return r;
    }

    protected static AnimationClip Clip(Animation animation, string name)
    {
        var clip = new AnimationClip { name = name };
        animation.AddClip(clip, name);
        return clip;
    }

    protected static bool Logged(string text) => Host.Log.Exists(l => l.Contains(text));

    protected static GameObject MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>A left click through the mouse on a collider seen by the main camera.</summary>
    protected static void ClickAt(GameObject target)
    {
        Host.MousePosition = Host.ScreenPoint(target.transform.position);
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.Release(KeyCode.Mouse0);
        Host.Step(0.02f);
    }

    protected static void Key(KeyCode key)
    {
        Host.Press(key);
        Host.Step(0.02f);
        Host.Release(key);
    }
}
