using System.Linq;
using UnityEngine;

/// <summary>
/// Builders for the parts that many scenes share: units, the effects bank, the dialog box.
/// </summary>
public static class Scenes
{
    /// <summary>A unit prefab: collider, agent, muzzle, hands, life bar and a characters component.</summary>
    public static T Unit<T>(string name, unidadClase unidad = unidadClase.Nulo, int damage = 0) where T : characters
    {
        var go = new GameObject(name);
        Host.MarkPrefab(go);
        go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        go.AddComponent<NavMeshAgent>();
        Transform Child(string n, float y, float z)
        {
            var c = new GameObject(n);
            c.transform.parent = go.transform;
            c.transform.localPosition = new Vector3(0, y, z);
            return c.transform;
        }
        T unit = go.AddComponent<T>();
        unit.unidad = unidad;
        unit.posicionDisparo = new[] { Child("muzzle", 0.5f, 0.6f) };
        unit.posicionAtaque = unit.posicionDisparo[0];
        Transform hand = Child("hand", 0.5f, 0.4f);
        unit.manos = new[] { hand, hand };
        unit.barraVida = Child("bar", 2, 0).gameObject;
        unit.mineralMuerte = new[] { efectoXF.nulo };
        unit.habilidad1 = new[] { unidadHabilidades.Nulo };
        unit.damage = damage;
        unit.proyectil = Blank("bala");
        return unit;
    }

    public static GameObject Blank(string name)
    {
        var go = new GameObject(name);
        Host.MarkPrefab(go);
        return go;
    }

    /// <summary>The effects bank that units, pickups and weapons reach through EfectosEspeciales.efectosE.</summary>
    public static EfectosEspeciales Effects()
    {
        var go = new GameObject("efectos");
        var fx = go.AddComponent<EfectosEspeciales>();
        fx.efectos = Enumerable.Range(0, 15).Select(i => Blank("efecto" + i)).ToArray();
        fx.prefabs = Enumerable.Range(0, 5).Select(i => Blank("poder" + i)).ToArray();
        fx.sounds = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "sonido" + i, length = 1 }).ToArray();
        EfectosEspeciales.efectosE = fx;
        return fx;
    }

    /// <summary>A dialog box: its text, and a portrait child that picks the speaker's sprite.</summary>
    public static exSpriteFont DialogBox(GameObject parent = null)
    {
        var go = new GameObject("dialogos");
        if (parent != null) go.transform.parent = parent.transform;
        exSpriteFont text = go.AddComponent<exSpriteFont>();
        go.AddComponent<Ex2D_Dinamico>();
        var portrait = new GameObject("retrato");
        portrait.transform.parent = go.transform;
        portrait.AddComponent<exSprite>().atlas = new exAtlas { spriteNames = new[] { "Capitan", "Irk", "Desgal", "Cendala" } };
        portrait.AddComponent<Ex2D_Dinamico>().tipo = ex2DTipo.imagen;
        return text;
    }

    public static string Portrait(exSpriteFont box) => box.transform.Find("retrato").GetComponent<exSprite>().spriteName;

    /// <summary>The controls: "Stickcontrol" with the magic readout, and the joystick tagged "controles".</summary>
    public static GameObject Controls()
    {
        var controls = new GameObject("Stickcontrol");
        controls.AddComponent<GUIText>();
        controls.AddComponent<magiaContador>();
        var stick = new GameObject("joystick") { tag = "controles" };
        stick.transform.parent = controls.transform;
        stick.AddComponent<GUITexture>();
        stick.AddComponent<Joystick>();
        return controls;
    }

    /// <summary>An area: the director (inteligeniaNPC) with its "Mision" child, spawn points by
    /// tag, flee points, the two hero anchors, four hero prefabs and six enemy prefabs. Inactive
    /// until the caller sets what it needs and activates it.</summary>
    public static inteligeniaNPC Area(params string[] spawnTags)
    {
        Effects();
        Controls();
        var root = new GameObject("Director");
        root.SetActive(false);
        GameObject Child(string name, GameObject parent, Vector3 at, string tag = "Untagged")
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.parent = parent.transform;
            go.transform.position = at;
            return go;
        }
        var npc = root.AddComponent<inteligeniaNPC>();
        Child("Mision", root, Vector3.zero);
        npc.posicionPlayer = Child("posicionPlayer", root, Vector3.zero).transform;
        npc.posicionPlayers = new[] { Child("anchor0", root, new Vector3(0, 0, 0)).transform, Child("anchor1", root, new Vector3(3, 0, 0)).transform };
        npc.posicionMonstruos = Child("monstruos", root, Vector3.zero);
        for (int i = 0; i < spawnTags.Length; i++)
            Child("spawn" + i, npc.posicionMonstruos, new Vector3(10 + 10 * i, 0, 20), spawnTags[i]).AddComponent<Renderer>();
        npc.posHuida = Child("huida", root, Vector3.zero);
        Child("huida0", npc.posHuida, new Vector3(0, 0, -50));
        npc.players = Enumerable.Range(0, 4).Select(i => Unit<characters>("hero" + i).gameObject).ToArray();
        npc.enemigo = new[] { Unit<characters>("ubilisk"), Unit<characters>("darkantis"), Unit<characters>("obelisk"),
            Unit<characters>("centelisk"), Unit<characters>("mineral", unidadClase.Mineral), Unit<characters>("boss", unidadClase.Boss) }
            .Select(u => u.gameObject).ToArray();
        npc.teleport = Blank("teleport");
        return npc;
    }

    public static characters[] Alive(GameObject holder, string name) => holder.GetComponentsInChildren(typeof(characters)).Cast<characters>()
        .Where(c => c.name == name && c.vida > 0).ToArray();
}
