// The start: the language screen built as its scene builds it, the chosen button clicked through
// the mouse, frames stepped until the level changes.
using System;
using UnityEngine;

string choice = args.Length > 0 ? args[0] : "English";
Host.Reset();
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();
var screen = new GameObject("LanguageSelector");
screen.AddComponent<LanguageSelector>();
GameObject target = null;
foreach (var (id, x) in new[] { ("Spanish", -3f), ("English", 3f) })
{
    var button = new GameObject(id);
    button.transform.parent = screen.transform;
    button.transform.position = new Vector3(x, 0, 10);
    button.AddComponent<BoxCollider>();
    button.AddComponent<OnMouseEvents>().id = id;
    if (id == choice) target = button;
}
if (target == null)
{
    Console.WriteLine($"There is no \"{choice}\" button: nothing was clicked. Choose Spanish or English.");
    return 1;
}
Host.MousePosition = Host.ScreenPoint(target.transform.position);
Host.Press(KeyCode.Mouse0);
Host.Step(0.02f);
Host.Release(KeyCode.Mouse0);
for (int i = 0; i < 50 && Host.LoadedLevel == ""; i++) Host.Step(0.02f);
Console.WriteLine("Language: " + LanguageControl.language);
Console.WriteLine("Level loaded: " + Host.LoadedLevel);
return 0;
