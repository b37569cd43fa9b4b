/*
 * Exercises the game's story controllers on a simulated host: two chapter hubs, the map objective,
 * the final battle, a battle cutscene, the tutorial and the teleport. Each class has a builder
 * that resets the host, seeds static areaPropiedades values, controller flags and PlayerPrefs,
 * wires a minimal scene through the Scenes helpers and activates it. Tests then drive the scene
 * with the same string messages the game sends (pedirDialogos, verdialogo, OnButton, conteoSumar…)
 * and advance time with Host.Step and Host.Run. Assertions read dialog text, which objects are
 * active, the loaded level and saved PlayerPrefs values, so one test can rebuild the scene several
 * times with different saved values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>
/// Runs both chapter controllers, controlMisiones and controlMisiones1, through one builder; the
/// fields below hold the pieces of the last hub built, so assertions can inspect them.
/// </summary>
public class ChapterTests : GameTest
{
    /// <summary>
    /// Four menu roots; tests check that all are hidden while a dialog plays and all are shown once
    /// it ends.
    /// </summary>
    GameObject[] menus;
    exSpriteFont box;
    GameObject elements;
    /// <summary>
    /// Logs the messages the controller sends to the selector object, such as "iniciar True" when
    /// the opening dialog ends.
    /// </summary>
    Recorder selector;

    /// <summary>The chapter hub: the mission controller, four menus (the second with the menu
    /// control and a shop button), the dialog box, the selector and the "elements" object.</summary>
    T Chapter<T>(int mission, System.Action before = null, System.Action<T> set = null) where T : MonoBehaviour
    {
        // Host.Reset comes first because the builder is called several times within one test. Both
        // inicio flags are then set, and tests assert that the controller clears its own flag when
        // the menus open.
        Host.Reset();
        controlMisiones.inicio = true;
        controlMisiones1.inicio = true;
        // The saved mission is written before `before` runs, so a callback can add the other keys
        // a mission checks (kills, crystals, health) and all of them are in place when activation
        // reads them.
        PlayerPrefs.SetInt("0Cmis", mission);
        before?.Invoke();
        // The elements object is not assigned to any controller field; its name and tag are all
        // that let the controller reach it, and C1 asserts that it toggles with the menus.
        elements = new GameObject("elements") { tag = "elements" };
        menus = Enumerable.Range(0, 4).Select(i => new GameObject("menu" + i)).ToArray();
        // Only menus[1] gets MenuControl, with posicion pointing at its own transform; C1 checks
        // its cambiarPersonajesActivo flag after the opening dialog.
        menus[1].AddComponent<MenuControl>().posicion = menus[1].transform;
        // Shop button under menus[1], with a sprite, a collider and an activarDesactivar for the
        // shop menu; after mission 0's dialog its sprite alpha is expected to be 0.25.
        var shop = new GameObject("tienda");
        shop.transform.parent = menus[1].transform;
        shop.AddComponent<exSprite>();
        shop.AddComponent<BoxCollider>();
        shop.AddComponent<activarDesactivar>().menu = menuTipo.tienda;
        box = DialogBox();
        selector = new GameObject("selector").AddComponent<Recorder>();
        var root = Make("Mision");
        T control = root.AddComponent<T>();
        // Fields are set by reflection so one generic builder serves both chapter controllers.
        // Each must have public instance fields named menus, dialogos and selector; otherwise
        // GetField returns null and SetValue throws a NullReferenceException.
        typeof(T).GetField("menus").SetValue(control, menus);
        typeof(T).GetField("dialogos").SetValue(control, box.gameObject);
        typeof(T).GetField("selector").SetValue(control, selector.gameObject);
        // `set` runs while the root is still inactive, so extra fields such as campaignComplete
        // exist when activation runs the mission's start-up.
        set?.Invoke(control);
        // Activating the root starts the controller, so the first dialog line is already on screen
        // when Chapter returns.
        root.SetActive(true);
        return control;
    }

    /// <summary>
    /// Sends pedirDialogos `times` times; each send moves the dialog on by one line, or closes it
    /// after the last line.
    /// </summary>
    void Request(MonoBehaviour chapter, int times)
    {
        for (int i = 0; i < times; i++) chapter.SendMessage("pedirDialogos");
    }

    [Fact]
    public void C1_MissionZeroPlaysItsLinesOnePerRequestThenOpensTheMenus()
    {
        controlMisiones chapter = Chapter<controlMisiones>(0);
        Assert.Equal("Captain:Chapter1 line 1", box.text);
        Assert.Equal("Capitan", Portrait(box));
        Assert.True(menus.All(m => !m.activeSelf) && !elements.activeSelf && box.gameObject.activeSelf);
        Request(chapter, 5);
        Assert.Equal("Captain:Chapter1 line 6", box.text);
        Request(chapter, 1);
        Assert.True(menus.All(m => m.activeSelf) && elements.activeSelf && !box.gameObject.activeSelf);
        Assert.False(controlMisiones.inicio);
        Assert.False(menus[1].GetComponent<MenuControl>().cambiarPersonajesActivo);
        Assert.Equal(0.25f, menus[1].transform.Find("tienda").GetComponent<exSprite>().color.a);
        Assert.Equal(new[] { "iniciar True" }, selector.got);
        Assert.Equal(0, PlayerPrefs.GetInt("0Cmis"));
    }

    [Fact]
    public void C1_EachMissionAppliesItsRule()
    {
        Chapter<controlMisiones>(0, () => PlayerPrefs.SetInt("01minT", 3));
        Assert.Equal("Captain:Chapter1 line 7", box.text);
        Assert.Equal(1, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal(100, PlayerPrefs.GetInt("0gr0"));

        Chapter<controlMisiones>(1, () => PlayerPrefs.SetInt("0hpP1", 150));
        Assert.Equal("Captain:Chapter1 line 7", box.text);
        Assert.Equal(0, PlayerPrefs.GetInt("0hpP1"));
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("0muertePlD1"));

        // Missions 3 and 12 show no dialog; after one step they load the cutscenes animacion1 and
        // animacion4.
        Chapter<controlMisiones>(3);
        Host.Step(0.02f);
        Assert.Equal("animacion1", Host.LoadedLevel);
        Chapter<controlMisiones>(12);
        Host.Step(0.02f);
        Assert.Equal("animacion4", Host.LoadedLevel);

        Chapter<controlMisiones>(7);
        Assert.Equal("Captain:Chapter1 line 24", box.text);
        Assert.Equal(8, PlayerPrefs.GetInt("0Cmis"));

        Chapter<controlMisiones>(8, () => { PlayerPrefs.SetInt("0mortTal", 99); PlayerPrefs.SetInt("0gr0", 3000); });
        Assert.Equal("Captain:Chapter1 line 25", box.text);
        Chapter<controlMisiones>(8, () => { PlayerPrefs.SetInt("0mortTal", 100); PlayerPrefs.SetInt("0gr0", 2999); });
        Assert.Equal("Captain:Chapter1 line 25", box.text);
        Assert.Equal(8, PlayerPrefs.GetInt("0Cmis"));
        Chapter<controlMisiones>(8, () => { PlayerPrefs.SetInt("0mortTal", 100); PlayerPrefs.SetInt("0gr0", 3000); });
        Assert.Equal("Captain:Chapter1 line 31", box.text);
        Assert.Equal(9, PlayerPrefs.GetInt("0Cmis"));

        controlMisiones chapter = Chapter<controlMisiones>(2);
        Request(chapter, 2);
        Assert.Equal("Captain:Chapter1 line 12", box.text);
        Request(chapter, 1);
        Host.Step(0.02f);
        Assert.Equal(3, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal("animacion1", Host.LoadedLevel);

        GameObject complete = null;
        Chapter<controlMisiones>(15, set: c => { complete = new GameObject("complete"); complete.SetActive(false); c.campaignComplete = complete; });
        Assert.Equal("Captain:Chapter1 line 47", box.text);
        Assert.True(complete.activeSelf);
    }

    [Fact]
    public void C1_CharacterButtonsFollowSavedProgressAndVerdialogoPlaysItsRange()
    {
        // Mission 5's three-request dialog reopens menus[0]. Button builds an OnMouseEvents whose
        // id matches its name.
        controlMisiones chapter = Chapter<controlMisiones>(5);
        Request(chapter, 3);
        Assert.True(menus[0].activeSelf);
        OnMouseEvents Button(string id) { var b = new GameObject(id).AddComponent<OnMouseEvents>(); b.id = id; return b; }

        chapter.SendMessage("verdialogo", new Vector2(9, 10));
        Assert.Equal("Captain:Chapter1 line 9", box.text);
        Request(chapter, 1);
        Assert.True(menus[0].activeSelf);

        chapter.SendMessage("OnButton", Button("Irk"));
        Assert.Equal("Irk:Irk line 5", box.text);
        Assert.Equal("Irk", Portrait(box));
        Request(chapter, 2);
        chapter.SendMessage("OnButton", Button("Irk"));
        Assert.Equal("Irk:Irk line 5", box.text);
        Request(chapter, 2);
        chapter.SendMessage("OnButton", Button("Irk"));
        Assert.Equal("Irk:Irk line 7", box.text);
        Request(chapter, 2);
        chapter.SendMessage("OnButton", Button("Cendala"));
        Assert.Equal("Cendala:Cendala line 9", box.text);
        Request(chapter, 8);
        // After the restablecer button, verdialogo again shows the Captain with the Capitan
        // portrait, so a character's portrait does not carry over.
        chapter.SendMessage("OnButton", Button("restablecer"));
        Assert.True(menus[0].activeSelf);
        chapter.SendMessage("verdialogo", new Vector2(9, 10));
        Assert.Equal(("Captain:Chapter1 line 9", "Capitan"), (box.text, Portrait(box)));
    }

    [Fact]
    public void C2_ChapterTwoMissionZeroPlaysLinesOneToTwentyTwo()
    {
        controlMisiones1 chapter = Chapter<controlMisiones1>(0);
        Assert.Equal("Captain:Chapter2 line 1", box.text);
        Request(chapter, 21);
        Assert.Equal("Captain:Chapter2 line 22", box.text);
        Request(chapter, 1);
        Assert.True(menus.All(m => m.activeSelf) && !box.gameObject.activeSelf);
        Assert.False(controlMisiones1.inicio);
    }

    [Fact]
    public void C2_VerdialogoAfterACharacterTalkPlaysChapterTwosLine()
    {
        controlMisiones1 chapter = Chapter<controlMisiones1>(1);
        var irk = new GameObject("Irk").AddComponent<OnMouseEvents>();
        irk.id = "Irk";
        chapter.SendMessage("OnButton", irk);
        Assert.StartsWith("Irk:", box.text);
        chapter.SendMessage("verdialogo", new Vector2(9, 10));
        Assert.Equal(("Captain:Chapter2 line 9", "Capitan"), (box.text, Portrait(box)));
    }
}

/// <summary>
/// Covers the misionMapa objective for the current area; the builder sets the static mission and
/// area first, then lets `before` add saved counts.
/// </summary>
public class MapObjectiveTests : GameTest
{
    exSpriteFont text;
    Recorder fog;

    /// <summary>
    /// Six marker positions sit at x = 0..5 under the root. The fog object only records messages,
    /// so cleanFog calls can be counted. One Step after activation runs the start-up, so the
    /// objective text is set when Map returns.
    /// </summary>
    misionMapa Map(int mission, int area, System.Action before = null)
    {
        Host.Reset();
        areaPropiedades.mision = mission;
        areaPropiedades.areActual = area;
        before?.Invoke();
        var root = Make("Mision");
        var map = root.AddComponent<misionMapa>();
        map.posiciones = Enumerable.Range(0, 6).Select(i => { var p = Make("p" + i, root); p.transform.position = new Vector3(i, 0, 0); return p.transform; }).ToArray();
        fog = new GameObject("fog").AddComponent<Recorder>();
        map.mensaje = fog.gameObject;
        map.marcador = Scenes.Blank("marcador");
        text = Label("objetivo", root);
        map.textoOb = text.gameObject;
        root.SetActive(true);
        Host.Step(0.02f);
        return map;
    }

    [Fact]
    public void C3_ObjectiveShowsFiveSecondsWithMarkersAndCrystalsAreCountedToCompletion()
    {
        // Mission 0 in area 1 is a three-crystal objective: the Spanish text shows (0/3), three
        // cleanFog messages and three marker clones appear, and after 5.1 s the text is blank.
        LanguageControl.SetLanguage(SystemLanguage.Spanish);
        misionMapa map = Map(0, 1);
        Assert.Equal("Misión: Recolecta los cristales señalados (0/3)", text.meshText);
        Assert.Equal(3, fog.got.Count(g => g.StartsWith("cleanFog")));
        Assert.Equal(3, Host.Count("marcador(Clone)"));
        Host.Run(5.1f);
        Assert.Equal("", text.meshText);
        // The language switch applies to later texts; the third conteoSumarMineral completes the
        // mission and saves 3 under "01minT".
        LanguageControl.SetLanguage(SystemLanguage.English);
        map.SendMessage("conteoSumarMineral");
        Assert.Equal("Collected crystals (1/3)", text.text);
        map.SendMessage("conteoSumarMineral");
        map.SendMessage("conteoSumarMineral");
        Assert.Equal("Mission accomplished, teleport to the ship", text.text);
        Assert.Equal(3, PlayerPrefs.GetInt("01minT"));
    }

    [Fact]
    public void C3_KillsAndCrystalsCompleteMissionsFiveAndEightAndTheBossAdvances()
    {
        // Kill counts rise by one per conteoSumarMuertes message, whatever its argument. The saved
        // 18 becomes 19, then 20 of 20 completes mission 5, saving mission 6, "02muT" at 20 and
        // two total kills; the static mission is still 5 before completion.
        misionMapa map = Map(5, 2, () => PlayerPrefs.SetInt("02muT", 18));
        map.SendMessage("conteoSumarMuertes", 7);
        Assert.Equal("Enemies defeated (19/20)", text.text);
        Assert.Equal(5, areaPropiedades.mision);
        map.SendMessage("conteoSumarMuertes", 8);
        Assert.Equal("Mission accomplished, find the exit", text.text);
        Assert.Equal(6, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal(20, PlayerPrefs.GetInt("02muT"));
        Assert.Equal(2, PlayerPrefs.GetInt("0mortTal"));

        // Loading mission 5 with 20 kills already saved shows the completed text at once.
        Map(5, 2, () => PlayerPrefs.SetInt("02muT", 20));
        Assert.Equal("Mission accomplished, find the exit", text.meshText);
        Assert.Equal(6, PlayerPrefs.GetInt("0Cmis"));

        // Mission 8 combines totals: 98 kills with 3000 crystals shows 99/100 after one message
        // and completes at 100, saving mission 9.
        map = Map(8, 3, () => { areaPropiedades.muertesTotal = 98; areaPropiedades.cristales = 3000; });
        map.SendMessage("conteoSumarMuertes", 1);
        Assert.Equal("(99/100) enemies\n(3000/3000) crystals", text.text);
        map.SendMessage("conteoSumarMuertes", 1);
        Assert.Equal("Mission accomplished, teleport to the ship", text.text);
        Assert.Equal(9, PlayerPrefs.GetInt("0Cmis"));

        // inicio is cleared first, so its true value afterwards shows that bossEliminado set it,
        // along with mission 10.
        controlMisiones.inicio = false;
        map.SendMessage("bossEliminado");
        Assert.Equal(10, PlayerPrefs.GetInt("0Cmis"));
        Assert.True(controlMisiones.inicio);
    }
}

/// <summary>
/// Drives misionFinal: an intro dialog, enemy waves spawned from tunnels, a boss and the hero's
/// death prompt.
/// </summary>
public class FinalBattleTests : GameTest
{
    misionFinal final;
    exSpriteFont box;
    GameObject controls;

    /// <summary>
    /// Final does not call Host.Reset; the second scene in the death test resets first. Player
    /// points run along x every 2 units, enemy points every 4 units at z = 40, and the two flee
    /// points sit at z = −40. The healing point starts at (200, 0, 200), away from everyone until a
    /// test moves it.
    /// </summary>
    void Final(int mission, int crystals)
    {
        areaPropiedades.mision = mission;
        areaPropiedades.cristales = crystals;
        Effects();
        controls = Controls();
        box = DialogBox();
        new GameObject("gui").AddComponent<PopUpControlGUI>();
        var root = Make("Final");
        final = root.AddComponent<misionFinal>();
        final.dialogos = box.gameObject;
        final.botones = new GameObject("botones");
        GameObject Points(string name, int count, Vector3 start, Vector3 step)
        {
            var holder = Make(name, root);
            for (int i = 0; i < count; i++) Make(name + i, holder).transform.position = start + step * i;
            return holder;
        }
        final.posPlayer = Points("posPlayer", 4, Vector3.zero, new Vector3(2, 0, 0));
        final.posEnemigo = Points("posEnemigo", 5, new Vector3(0, 0, 40), new Vector3(4, 0, 0));
        final.posHuida = Points("huida", 2, new Vector3(0, 0, -40), new Vector3(10, 0, 0));
        final.healingPoint = Make("heal", root).transform;
        final.healingPoint.position = new Vector3(200, 0, 200);
        final.posicionEnemigos = Make("enemies", root).transform;
        final.players = new GameObject[] { Unit<characters>("hero").gameObject };
        final.enemigo = new[] { Unit<characters>("w0"), Unit<characters>("w1"), Unit<characters>("w2"),
            Unit<characters>("tunel", unidadClase.construccion), Unit<characters>("boss", unidadClase.Boss) }.Select(u => u.gameObject).ToArray();
        root.SetActive(true);
    }

    /// <summary>
    /// The hero is the first entry of misionFinal's static jugadores, which holds one clone per
    /// player point.
    /// </summary>
    characters Hero => misionFinal.jugadores[0].GetComponent<characters>();
    /// <summary>
    /// Counts only living clones under posicionEnemigos, matched by their "(Clone)" name.
    /// </summary>
    characters[] Alive(string name) => final.posicionEnemigos.GetComponentsInChildren(typeof(characters)).Cast<characters>()
        .Where(c => c.name == name + "(Clone)" && c.vida > 0).ToArray();
    /// <summary>
    /// 100000 damage is far above any health value asserted here, so one call kills.
    /// </summary>
    static void Kill(Component unit) => unit.SendMessage("HacerDamage", new Vector2(100000, 1));

    /// <summary>
    /// Waits 2.1 s for the intro dialog, sends two requests to close it, then waits 2.1 s until the
    /// hero is under player control, matching the sequence checked in the wave test.
    /// </summary>
    void StartFight()
    {
        Host.Run(2.1f);
        final.SendMessage("pedirDialogos");
        final.SendMessage("pedirDialogos");
        Host.Run(2.1f);
    }

    [Fact]
    public void C4_WavesFallTunnelWavesBringFiveTwoAndTwoTheBossComesAndItsDeathPaysTheReward()
    {
        // After one step there is a hero for each player point (4), and a tunnel and a w0 warrior
        // for each enemy point (5 each).
        Final(10, 0);
        Host.Step(0.02f);
        Assert.Equal(4, Host.Count("hero(Clone)"));
        Assert.Equal(5, Alive("tunel").Length);
        Assert.Equal(5, Alive("w0").Length);
        Host.Run(2.1f);
        Assert.Equal("Captain:Chapter1 line 34", box.text);
        Assert.False(controls.activeSelf);
        final.SendMessage("pedirDialogos");
        Assert.Equal("Captain:Chapter1 line 35", box.text);
        final.SendMessage("pedirDialogos");
        Assert.True(controls.activeSelf && !box.gameObject.activeSelf);
        Host.Run(2.1f);
        Assert.Equal(control.player, Hero.IA);
        Assert.False(Hero.modoStandbye);

        // Killing one w0 leaves 7 alive 3.2 s later, up from 5.
        Kill(Alive("w0")[0]);
        Host.Run(3.2f);
        Assert.Equal(7, Alive("w0").Length);
        int Enemies() => new[] { "w0", "w1", "w2" }.Sum(kind => Alive(kind).Length);
        // Each round kills all five tunnels; 4.5 s later five tunnels are back and the warriors
        // have grown by 5, then 2, then 2.
        foreach (int due in new[] { 5, 2, 2 })
        {
            int before = Enemies();
            foreach (characters t in Alive("tunel")) Kill(t);
            Host.Run(4.5f);
            Assert.Equal(5, Alive("tunel").Length);
            Assert.Equal(before + due, Enemies());
        }
        // Runs up to ten rounds of clearing every warrior and waiting 3.5 s until a boss appears;
        // Single then requires exactly one.
        for (int i = 0; i < 10 && Alive("boss").Length == 0; i++)
        {
            foreach (string kind in new[] { "w0", "w1", "w2" }) foreach (characters e in Alive(kind)) Kill(e);
            Host.Run(3.5f);
        }
        characters boss = Alive("boss").Single();
        Kill(boss);
        Host.Run(2.1f);
        Assert.Equal("Captain:Chapter1 line 36", box.text);
        final.SendMessage("pedirDialogos");
        final.SendMessage("pedirDialogos");
        Assert.Equal("Captain:Chapter1 line 38", box.text);
        final.SendMessage("pedirDialogos");
        Host.Run(3.5f);
        Assert.Equal(3000, PlayerPrefs.GetInt("0gr0"));
        Assert.Equal(11, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal("selector", Host.LoadedLevel);
        // The message argument is the first exception line, so a failure shows what was thrown.
        Assert.True(!Host.Log.Exists(l => l.StartsWith("Exception")), Host.Log.Find(l => l.StartsWith("Exception")));
    }

    [Fact]
    public void C4_HeroDeathOffersARecoveryForCrystalsExitPausesAndThePointHeals()
    {
        // Mission 9 with 1500 crystals; 50 damage leaves 150 health.
        Final(9, 1500);
        StartFight();
        Hero.SendMessage("HacerDamage", new Vector2(50, 1));
        Assert.Equal(150, Hero.vida);
        Host.Step(0.02f);
        // Placing the healing point on the hero raises 150 to 158–161 within a second; the ranges
        // allow for a heal tick landing in the step after the second hit.
        final.healingPoint.position = Hero.transform.position;
        Host.Run(1f);
        Assert.InRange(Hero.vida, 158, 161);
        Hero.SendMessage("HacerDamage", new Vector2(50, 1));
        Host.Step(0.02f);
        Assert.InRange(Hero.vida, 108, 111);

        // Death pauses time and offers recovery for 1000 crystals. YES resumes play, leaves 1500 −
        // 1000 = 500 crystals and restores full health.
        Kill(Hero);
        Host.Step(0.02f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Recover Now: 1000", Host.GuiTexts);
        Host.Click("YES");
        Host.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(500, PlayerPrefs.GetInt("0gr0"));
        Assert.Equal(Hero.vidaMax, Hero.vida);

        // esperarParaSalir pauses the same way; NO resumes play.
        final.SendMessage("esperarParaSalir");
        Assert.Equal(0f, Time.timeScale);
        Host.Click("NO");
        Host.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);

        // A second death loads the selector between 1.9 s and 2.5 s later, with no click.
        Kill(Hero);
        Host.Run(1.9f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.6f);
        Assert.Equal("selector", Host.LoadedLevel);

        // With exactly 1000 crystals, refusing recovery loads the selector within 2.7 s and
        // charges nothing. The default of 1000 lets the check pass whether the key was rewritten
        // or never set.
        Host.Reset();
        Final(9, 1000);
        StartFight();
        Kill(Hero);
        Host.Step(0.02f);
        Host.Click("NO");
        Host.Run(2.7f);
        Assert.Equal("selector", Host.LoadedLevel);
        Assert.Equal(1000, PlayerPrefs.GetInt("0gr0", 1000));
    }
}

public class BattleCutsceneTests : GameTest
{
    [Fact]
    public void C5_EachSideTargetsItsNearestLivingFoeAndTheLossAdvancesTheMission()
    {
        // Builds the mission-4 cutscene with two sides: players at x 0 and 20, enemies at x 4 and
        // 30. Each unit targets its nearest living foe: e1 picks p1 (4 away, not 16), and p1 picks
        // e1 (4 away, not 30).
        Effects();
        areaPropiedades.mision = 4;
        var root = Make("animacion");
        var scene = root.AddComponent<animacionInteligencia>();
        // Spawn sets animacion and the AI on the template, then clones it at x and parents the
        // clone under its side.
        characters Spawn(GameObject side, string name, float x, control ia)
        {
            characters prefab = Unit<characters>(name);
            prefab.animacion = true;
            prefab.IA = ia;
            var unit = (GameObject)Object.Instantiate(prefab.gameObject, new Vector3(x, 0, 0), Quaternion.identity);
            unit.transform.parent = side.transform;
            return unit.GetComponent<characters>();
        }
        scene.jugadore = Make("jugadores", root);
        scene.enemigo = Make("enemigos", root);
        characters near = Spawn(scene.jugadore, "p1", 0, control.NPC), far = Spawn(scene.jugadore, "p2", 20, control.NPC);
        characters foe = Spawn(scene.enemigo, "e1", 4, control.NPCM);
        Spawn(scene.enemigo, "e2", 30, control.NPCM);
        root.SetActive(true);

        Host.Step(0.02f);
        Assert.Equal(near.transform, foe.objetivo);
        Assert.Equal(foe.transform, near.objetivo);
        // Once p1 dies, e1 retargets p2 after a step. Losing every player saves mission 5, the
        // static mission stays 4 until then, and the selector loads between 1.9 s and 2.1 s later.
        near.SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Step(0.02f);
        Assert.Equal(far.transform, foe.objetivo);
        Assert.Equal(4, areaPropiedades.mision);
        far.SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Step(0.02f);
        Assert.Equal(5, PlayerPrefs.GetInt("0Cmis"));
        Host.Run(1.9f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal("selector", Host.LoadedLevel);
    }
}

public class TutorialTests : GameTest
{
    [Fact]
    public void C6_TutorialTalksHandsTheHeroBackFollowsTheBeamAndKillsAndEndsOnTheMonster()
    {
        // Builds an area with four ubilisk enemies in tutorial mode and attaches tutorialMision to
        // its Mision object.
        inteligeniaNPC npc = Area("EnemyUbilisk", "EnemyUbilisk", "EnemyUbilisk", "EnemyUbilisk");
        npc.tutorial = true;
        GameObject mision = npc.transform.Find("Mision").gameObject;
        var tutorial = mision.AddComponent<tutorialMision>();
        // Three waypoints for the helper; the first is where it walks after the opening talk.
        tutorial.posiciones = new[] { new Vector3(-5, 0, 0), new Vector3(-5, 0, 5), new Vector3(-5, 0, 9) }.Select(p =>
        { var g = new GameObject("punto"); g.transform.position = p; return g.transform; }).ToArray();
        exSpriteFont box = DialogBox(mision);
        box.gameObject.SetActive(false);
        tutorial.mensaje = box.gameObject;
        tutorial.luz = new GameObject("luz");
        WithRenderer(tutorial.luz);
        tutorial.camara = new GameObject("camara");
        tutorial.camara.AddComponent<camaraSeguir>();
        tutorial.pushMonster = new[] { new GameObject("monster") };
        tutorial.pushMonster[0].transform.position = new Vector3(40, 0, 40);
        // The monster carries a child tagged EnemyObelisk; one obelisk clone is expected after the
        // last talk.
        new GameObject("monsterSpawn") { tag = "EnemyObelisk" }.transform.parent = tutorial.pushMonster[0].transform;
        tutorial.menus = new[] { new GameObject("menu") };
        // The laser runs from (−20, 0.5, −10) to (−10, 0.5, −10); point2_1 and point2_2 are one
        // transform raised to y 50.
        var laser = new GameObject("laser");
        laser.transform.parent = mision.transform;
        laser.transform.position = new Vector3(-20, 0.5f, -10);
        // The Recorder logs llegarAPunto when the hero crosses the beam.
        tutorial.gameObject.AddComponent<Recorder>();
        var beam = laser.AddComponent<collisionLaser>();
        beam.point2 = new GameObject("p2").transform;
        beam.point2.position = new Vector3(-10, 0.5f, -10);
        beam.point2_1 = beam.point2_2 = new GameObject("p21").transform;
        beam.point2_1.position = new Vector3(0, 50, 0);
        npc.gameObject.SetActive(true);

        // The opening talk appears between 4.9 s and 5.1 s. The hero is NPC-controlled during it
        // and player-controlled after verdialogos closes it, while the helper heads to the first
        // waypoint.
        Host.Run(4.9f);
        Assert.False(box.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.Equal("Captain:Tutorial line 1", box.text);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>(), helper = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        Assert.Equal(control.NPC, hero.IA);
        mision.SendMessage("verdialogos");
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(control.player, hero.IA);
        Assert.Equal(tutorial.posiciones[0].position, helper.nav.destination);

        hero.transform.position = new Vector3(-15, 0, -10);
        Host.Step(0.02f);
        Assert.Equal(new[] { "llegarAPunto" }, tutorial.GetComponent<Recorder>().got);
        Assert.Equal(control.nulo, hero.IA);
        Host.Run(1.1f);
        Assert.Equal("Captain:Tutorial line 2", box.text);
        for (int i = 0; i < 6; i++) mision.SendMessage("verdialogos");
        Assert.Equal(control.player, hero.IA);

        characters[] enemies = Alive(mision, "ubilisk(Clone)");
        Assert.Equal(4, enemies.Length);
        Assert.Equal(enemies[0].vidaMax, enemies[0].vida);
        enemies[0].SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Run(3.1f);
        Assert.Equal("Captain:Tutorial line 8", box.text);
        mision.SendMessage("verdialogos");
        mision.SendMessage("verdialogos");
        Host.Run(1.1f);
        for (int i = 1; i < 4; i++) enemies[i].SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Run(2.1f);
        Assert.Equal("Captain:Tutorial line 10", box.text);
        mision.SendMessage("verdialogos");
        // Closing the last talk and reaching the point spawns one obelisk and pans the camera to
        // the monster's x of 40 within 1.8 s more. 5 s later the scene has faded (alpha at least
        // 1) and loaded animacion2.
        mision.SendMessage("llegarAPunto");
        Host.Run(1.1f);
        Assert.Single(Alive(mision, "obelisk(Clone)"));
        Host.Run(1.8f);
        Assert.Equal(40, tutorial.camara.transform.position.x, 1);
        Host.Run(5f);
        Assert.Equal("animacion2", Host.LoadedLevel);
        Assert.True(tutorial.color_.a >= 1);
    }

    [Fact]
    public void C6_TutorialShipSkipOrSelectorMarksTheTutorialDone()
    {
        // On Android, a 30 s one-shot sound is kept across loads; cargarNivel("mapa1") neither
        // marks the tutorial done nor removes the sound.
        Host.Platform = RuntimePlatform.Android;
        var nave = Make("nave").AddComponent<tutorialNave>();
        nave.gameObject.SetActive(true);
        AudioSource.PlayClipAtPoint(new AudioClip { length = 30 }, Vector3.zero);
        Object.DontDestroyOnLoad(GameObject.Find("One shot audio"));
        nave.cargarNivel("mapa1");
        Host.Step(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("0tuto"));
        Assert.Equal(1, Host.Count("One shot audio"));

        nave = Make("nave").AddComponent<tutorialNave>();
        nave.gameObject.SetActive(true);
        // The skip button sets "0tuto" to 1, removes the one-shot sound, loads the selector and
        // records a banner ad call.
        nave.SendMessage("OnButton", nave.gameObject.AddComponent<OnMouseEvents>());
        Host.Step(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("0tuto"));
        Assert.Equal(0, Host.Count("One shot audio"));
        Assert.Equal("selector", Host.LoadedLevel);
        Assert.Contains("Adunion.Banner 1", Host.AdCalls);

        // Loading the selector through cargarNivel marks the tutorial done as well.
        PlayerPrefs.SetInt("0tuto", 0);
        nave = Make("nave").AddComponent<tutorialNave>();
        nave.gameObject.SetActive(true);
        nave.cargarNivel("selector");
        Assert.Equal(1, PlayerPrefs.GetInt("0tuto"));
    }
}

public class TeleportTests : GameTest
{
    Recorder messages;

    /// <summary>
    /// The gate demands mission 2, 300 crystals, 10 total kills and 5 kills in this area, and leads
    /// to area 2 at (5, 0, 7). The area starts with 500 crystals, and 2.1 s of running lets the
    /// gate act before the assertions.
    /// </summary>
    void Teleport(int mission, System.Action<teleport> set, System.Action before = null)
    {
        Host.Reset();
        areaPropiedades.mision = mission;
        areaPropiedades.cristales = 500;
        areaPropiedades.vidaPersonajes = new[] { 200, 150, 150, 0 };
        before?.Invoke();
        inteligeniaNPC npc = Area("EnemyUbilisk");
        npc.areaId = 1;
        GameObject mision = npc.transform.Find("Mision").gameObject;
        messages = mision.AddComponent<Recorder>();
        var gate = new GameObject("teleport");
        gate.transform.parent = mision.transform;
        gate.transform.position = new Vector3(2, 0, 0);
        var tp = gate.AddComponent<teleport>();
        tp.destino = 2;
        tp.coordenadaDestino = new Vector3(5, 0, 7);
        tp.retorno = new GameObject("retorno").transform;
        tp.retorno.position = new Vector3(1, 0, -3);
        tp.creac = npc.gameObject;
        tp.requerimientoMision = 2;
        tp.requerimientoMineral = 300;
        tp.requerimientoMuertes = 10;
        tp.requerimientoMuertesLocal = 5;
        set?.Invoke(tp);
        npc.gameObject.SetActive(true);
        Host.Run(2.1f);
    }

    /// <summary>
    /// Seeds the area kill count and the total kill count that the gate checks.
    /// </summary>
    static void Kills(int local, int total) { PlayerPrefs.SetInt("01muT", local); PlayerPrefs.SetInt("0mortTal", total); }

    [Fact]
    public void C7_TeleportNeedsTheAreaKillsTotalKillsAndCrystalsAndPassesOnlyTheExactMission()
    {
        // At mission 2 with 5 area kills and 10 total kills the gate passes. Mission 3 is saved,
        // 300 of the 500 crystals are charged (leaving 200), mapa2 loads, and the destination and
        // return points are saved as "x,y,z" strings along with the area's enemy entries.
        Teleport(2, tp => tp.pasarMision = true, () => Kills(5, 10));
        Assert.Equal(3, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal(200, areaPropiedades.cristales);
        Assert.Equal("mapa2", Host.LoadedLevel);
        Assert.Equal("5,0,7", PlayerPrefs.GetString("0posP2"));
        Assert.Equal("1,0,-3", PlayerPrefs.GetString("0posP1"));
        Assert.Equal("10,0,20", PlayerPrefs.GetString("01posE"));
        Assert.Equal("100", PlayerPrefs.GetString("01vidaE"));

        // One kill short on either count refuses the trip with a message in the current language
        // and loads nothing.
        Teleport(2, tp => tp.pasarMision = true, () => Kills(4, 10));
        Assert.Equal("you must complete the mission before", messages.got.Last());
        Assert.Equal("", Host.LoadedLevel);
        LanguageControl.SetLanguage(SystemLanguage.Spanish);
        Teleport(2, null, () => Kills(5, 9));
        Assert.Equal("Debes completar la misión primero", messages.got.Last());
        LanguageControl.SetLanguage(SystemLanguage.English);

        // At mission 3 the requirements are not applied: zero kills still reach mapa2, and no
        // crystals are charged.
        Teleport(3, null, () => Kills(0, 0));
        Assert.Equal("mapa2", Host.LoadedLevel);
        Assert.Equal(500, areaPropiedades.cristales);
    }

    [Fact]
    public void C7_AnotherMissionIsToldToCompleteItFirstInTheChosenLanguage()
    {
        // Mission 1, below the required 2, is refused even with enough kills, and the saved
        // mission stays at 0.
        Teleport(1, tp => tp.pasarMision = true, () => Kills(5, 10));
        Assert.Equal("you must complete the mission before", messages.got.Last());
        Assert.Equal(("", 0), (Host.LoadedLevel, PlayerPrefs.GetInt("0Cmis")));
        LanguageControl.SetLanguage(SystemLanguage.Spanish);
        Teleport(1, tp => tp.pasarMision = true, () => Kills(5, 10));
        Assert.Equal("Debes completar la misión primero", messages.got.Last());
    }
}
