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
    protected GameTest()
    {
        Host.Reset();
        foreach (Type t in typeof(areaPropiedades).Assembly.GetTypes())
        {
            if (t.Name.Contains('<') || t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            t.TypeInitializer?.Invoke(null, null);
        }
    }

    /// <summary>A scene object, inactive until Activate so its fields can be set before Awake.</summary>
    protected static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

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
