/*
 * Drives the area director, combat, input and animation components through the Host driver and
 * checks what they leave behind in component fields, static tables and PlayerPrefs. Each fixture
 * builds objects from helper prefabs, sets shared static state, activates the objects, then
 * advances time with single 0.02 steps or longer Run calls. Shared state such as the
 * areaPropiedades arrays, inteligeniaNPC.jugadores and controles.botones is written before
 * spawning and read after, so the order of setup, SetActive and stepping matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>
/// Covers the area director: spawning enemies by tag, delayed hero arrival, boss standby, restoring
/// saved enemies, summon caps, saving on pause and quit, and the switch to the selector level once
/// both heroes fall.
/// </summary>
public class AreaDirectorTests : GameTest
{
    /// <summary>
    /// The director under test; Director assigns it afresh on each call.
    /// </summary>
    inteligeniaNPC npc;
    /// <summary>
    /// Child named "Mision" that the tests search for spawned enemy clones.
    /// </summary>
    GameObject mision;

    /// <summary>
    /// Seeds the shared area tables before Area builds the director, because the director reads
    /// them when it wakes. The optional callback runs before activation, so fields it sets, such as
    /// the boss group, are in place for the first frame.
    /// </summary>
    void Director(System.Action<inteligeniaNPC> set = null, params string[] tags)
    {
        // Current position per slot; slot 1 is 1 here, matching the areaId set below.
        areaPropiedades.posicionActual = new[] { 0, 1, 0 };
        // Starting life per character slot; the first test expects the hero to come in with 200 of
        // 200.
        areaPropiedades.vidaPersonajes = new[] { 200, 150, 150, 0 };
        areaPropiedades.bloqueos = new[] { 1, 1, 0, 1 };
        npc = Area(tags);
        npc.areaId = 1;
        mision = npc.transform.Find("Mision").gameObject;
        // Runs while the object is still inactive, so the director's startup code sees these
        // overrides.
        set?.Invoke(npc);
        npc.gameObject.SetActive(true);
        // One frame so the director's first update runs before any assertion.
        Host.Step(0.02f);
    }

    [Fact]
    public void D1_EnemiesBySpawnTagHeroesAfterTwoSecondsAndTheBossInStandby()
    {
        // Mission number 3 paired with bossactivacion 3 below; the test expects the boss to be
        // spawned in standby.
        areaPropiedades.mision = 3;
        Director(n =>
        {
            n.boss = new GameObject("bossGroup");
            new GameObject("bossSpawn") { tag = "Boss" }.transform.parent = n.boss.transform;
            // Set on the inactive director so the boss check already uses this value on its first
            // frame.
            n.bossactivacion = 3;
        }, "EnemyUbilisk", "EnemyDarkantis", "EnemyObelisk", "EnemyCEntelisk", "mineral", "EnemyRandomWeek");
        // The five distinct enemy and mineral tags are numbered 0 to 4 in tag order; the test
        // expects the last tag to add nothing to these first five slots.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, areaPropiedades.tipoUniRand.Take(5));
        // Spawn markers must be hidden as soon as the area starts.
        Assert.All(npc.posiciones, p => Assert.False(p.renderer.enabled));
        Assert.Single(Alive(mision, "obelisk(Clone)"));
        Assert.Single(Alive(mision, "mineral(Clone)"));
        // Heroes are not there yet on the first frame; they arrive after about two seconds.
        Assert.Null(inteligeniaNPC.jugadores[0]);
        // 2.1 seconds passes the two-second hero delay with a small margin.
        Host.Run(2.1f);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>(), partner = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        Assert.Equal(("hero0(Clone)", control.player), (hero.name, hero.IA));
        Assert.Equal(("hero1(Clone)", control.NPC), (partner.name, partner.IA));
        Assert.Equal((200, 200), (hero.vida, hero.vidaMax));
        // The partner follows the hero, so its leader is the hero's transform.
        Assert.Equal(hero.transform, partner.lider);
        characters boss = Alive(mision, "boss(Clone)").Single();
        Assert.True(boss.modoStandbye && boss.boss);
        // After the boss spawns, slot 6 of the type table holds 5, and the first five slots are
        // checked again below to show they did not change.
        Assert.Equal(5, areaPropiedades.tipoUniRand[6]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, areaPropiedades.tipoUniRand.Take(5));
    }

    [Fact]
    public void D1_SavedLifeAndPositionsComeBackAndFallenEnemiesStayDead()
    {
        // Saved life list per enemy: the first enemy 40, the second 0.
        PlayerPrefs.SetString("01vidaE", "40,0");
        PlayerPrefs.SetString("01tipoE", "1,0");
        // Two positions joined by "T"; the test expects the first, "7,0,9", to come back as the
        // darkantis position.
        PlayerPrefs.SetString("01posE", "7,0,9T8,0,9");
        Director(null, "EnemyRandomWeek", "EnemyUbilisk");
        characters restored = Alive(mision, "darkantis(Clone)").Single();
        Assert.Equal(40, restored.vida);
        Assert.Equal(new Vector3(7, 0, 9), restored.transform.position);
        // A saved life of 0 means the second enemy stays dead and is not spawned again.
        Assert.Empty(Alive(mision, "ubilisk(Clone)"));
    }

    [Fact]
    public void D1_TargetsSwitchesExitsCapsSummonsAndSaves()
    {
        Director(null, "EnemyUbilisk", "EnemyDarkantis");
        Host.Run(2.1f);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>();
        characters partner = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        // Once the heroes arrive, every spawned enemy must target either the hero or the partner.
        Assert.All(mision.GetComponentsInChildren(typeof(characters)), e => Assert.Contains(((characters)e).objetivo, new[] { hero.transform, partner.transform }));
        Assert.Equal("3", GameObject.Find("Stickcontrol").guiText.text);

        // Builds a summon group of n children tagged EnemyObelisk, the form pushMonster takes.
        GameObject Group(int n)
        {
            var g = new GameObject("summons");
            for (int i = 0; i < n; i++) new GameObject("s" + i) { tag = "EnemyObelisk" }.transform.parent = g.transform;
            return g;
        }
        npc.pushMonster(Group(3));
        // Three obelisk summons add type 2 three times after the two starting enemies: 0, 1
        // followed by 2, 2, 2.
        Assert.Equal(new[] { 0, 1, 2, 2, 2 }, areaPropiedades.tipoUniRand);
        for (int i = 0; i < 5; i++) npc.pushMonster(Group(1));
        // Three summons plus five single ones give eight obelisk clones.
        Assert.Equal(8, Alive(mision, "obelisk(Clone)").Length);
        npc.pushMonster(Group(1));
        // A ninth summon is refused, so the count stays at eight.
        Assert.Equal(8, Alive(mision, "obelisk(Clone)").Length);

        Host.Pause(true);
        // Pausing saves the enemy type list; the expected value holds only the two starting types,
        // not the summons.
        Assert.Equal("0,1", PlayerPrefs.GetString("01tipoE"));
        // Cleared so the next assertion shows that Quit writes the list again on its own.
        PlayerPrefs.SetString("01tipoE", "");
        Host.Quit();
        Assert.Equal("0,1", PlayerPrefs.GetString("01tipoE"));
        Assert.True(PlayerPrefs.HasKey("0posP1"));

        new GameObject("gui").AddComponent<PopUpControlGUI>();
        // Escape with a PopUpControlGUI present freezes time; clicking "NO" sets timeScale back to
        // 1.
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Host.Click("NO");
        Host.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);

        // A 1000-damage hit kills the hero; after the delay the partner takes over as player and
        // the selector moves to slot 1.
        hero.SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Run(2.1f);
        Assert.Equal(1, areaPropiedades.selector);
        Assert.Equal(control.player, partner.IA);
        // The death is stored under the hero's slot as the current day of the year.
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("0muertePlD0"));
        partner.SendMessage("HacerDamage", new Vector2(1000, 1));
        // After the partner dies, 3.4 seconds is not yet enough for a level change; the load lands
        // within the next 0.2.
        Host.Run(3.4f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal("selector", Host.LoadedLevel);
        // The partner's stored hp is 0; the -1 default would show up if nothing had been written.
        Assert.Equal(0, PlayerPrefs.GetInt("0hpP1", -1));
    }
}

/// <summary>
/// Covers unit behaviour: side setup, enemy state cycle and flight, skills and mana, damage rules
/// and reports, and the boss's submerge cycle.
/// </summary>
public class CombatTests : GameTest
{
    /// <summary>
    /// Instantiates a prefab copy, optionally parents it (so parent components can receive upward
    /// reports), then sends tipoIA to choose the side before the first update.
    /// </summary>
    static characters Spawn(characters prefab, control ia, Vector3 at, GameObject parent = null)
    {
        var go = (GameObject)Object.Instantiate(prefab.gameObject, at, Quaternion.identity);
        if (parent != null) go.transform.parent = parent.transform;
        // Side is assigned by message right after instantiation, before Start runs on the next
        // step.
        go.SendMessage("tipoIA", ia);
        return go.GetComponent<characters>();
    }

    [Fact]
    public void D2_SideSetsTagLayerAndBar()
    {
        characters hero = Spawn(Unit<characters>("hero"), control.player, Vector3.zero);
        // A capelord prefab on the NPCM side must get the same enemy setup as a plain characters
        // one.
        characters foe = Spawn(Unit<capelord>("foe"), control.NPCM, Vector3.zero);
        var shownPrefab = Unit<characters>("shown");
        // Setting mostrarBarraVida on the prefab forces the life bar on even for an enemy.
        shownPrefab.mostrarBarraVida = true;
        characters shown = Spawn(shownPrefab, control.NPCM, Vector3.zero);
        Host.Step(0.02f);
        // Player side: tag jugador, layer 8, bar shown; enemy side: tag enemigo, layer 9, bar
        // hidden.
        Assert.Equal(("jugador", 8, true), (hero.tag, hero.gameObject.layer, hero.barraVida.activeSelf));
        Assert.Equal(("enemigo", 9, false), (foe.tag, foe.gameObject.layer, foe.barraVida.activeSelf));
        Assert.True(shown.barraVida.activeSelf);
    }

    [Fact]
    public void D2_EnemyBesiegesAttacksWithItsRayCoolsDownAndFlees()
    {
        // Only the hero slot has life, so the area brings in a single hero.
        areaPropiedades.posicionActual = new[] { 0, 0, 0 };
        areaPropiedades.vidaPersonajes = new[] { 200, 0, 0, 0 };
        inteligeniaNPC npc = Area("EnemyUbilisk");
        characters prefab = npc.enemigo[0].GetComponent<characters>();
        // The prefab is changed before activation, so the spawned clone is a short-range unit with
        // damage 15, a 0.5 delay and fleeing turned on.
        prefab.tipo = tipoUnidad.corta;
        prefab.damage = 15;
        prefab.huye = true;
        prefab.delay = 0.5f;
        // The hero deals no damage, so the foe lives long enough to reach its flee state.
        npc.players[0].GetComponent<characters>().damage = 0;
        npc.gameObject.SetActive(true);
        Host.Run(2.1f);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>();
        characters foe = Alive(npc.gameObject, "ubilisk(Clone)").Single();
        var states = new System.Collections.Generic.List<string>();
        // Records each change of the foe's state, for up to 1500 steps (30 seconds), stopping once
        // it flees.
        for (int i = 0; i < 1500 && !states.Contains("huyendo"); i++)
        {
            Host.Step(0.02f);
            if (states.Count == 0 || states.Last() != foe.estado) states.Add(foe.estado);
        }
        // Ignoring what came before the siege, the foe must go siege, attack, second attack phase,
        // standby, in that order.
        Assert.Equal(new[] { "asedio", "atacando", "atacando2", "standbye" }, states.SkipWhile(s => s != "asedio").Take(4));
        Assert.Contains("huyendo", states);
        // Hero damage is a whole multiple of the foe's 15, so each hit lands at full damage.
        Assert.Equal(0, (200 - hero.vida) % 15);
        Assert.True(hero.vida < 200);
        // A fleeing foe heads for the huida0 point under the director's flight anchor.
        Assert.Equal(npc.posHuida.transform.Find("huida0").position, foe.nav.destination);
    }

    /// <summary>
    /// Boxed 0 passed as the SendMessage argument for habilidad, selecting the first skill slot.
    /// </summary>
    static readonly object First = 0;

    [Fact]
    public void D2_SkillsCostTenManaAndLaunchThroughTheEffectsBank()
    {
        Effects();
        characters target = Spawn(Unit<characters>("target"), control.NPC, new Vector3(0, 0, 6));
        // Builds a standby NPCM caster with one skill, 30 mana by default, damage 7 and a 0.2
        // delay, already aimed at the target six units ahead.
        characters Caster(unidadHabilidades skill, float mana = 30)
        {
            characters prefab = Unit<characters>("caster " + skill);
            prefab.habilidad1 = new[] { skill };
            prefab.magia = mana;
            prefab.magiaMax = 0;
            prefab.delay = 0.2f;
            prefab.damage = 7;
            characters c = Spawn(prefab, control.NPCM, Vector3.zero);
            c.SendMessage("ColocarObjetivo", target.transform);
            c.modoStandbye = true;
            c.rangoVision = 1;
            return c;
        }
        // Each skill pairs with the effects-bank index its spawned clone is named after; index 3
        // is not used here.
        foreach (var (skill, index) in new[] { (unidadHabilidades.bolaFuego, 0), (unidadHabilidades.acido, 1), (unidadHabilidades.pinchos, 2), (unidadHabilidades.convocar, 4) })
        {
            characters caster = Caster(skill);
            Host.Step(0.02f);
            caster.SendMessage("habilidad", First);
            Host.Run(0.5f);
            // One clone per cast, and the cast costs 10 of the 30 mana, leaving 20.
            Assert.Equal(1, Host.Count("poder" + index + "(Clone)"));
            Assert.Equal(20, caster.magia);
        }
        // With 9 mana, less than the cost of 10, the cast must spawn nothing.
        characters poor = Caster(unidadHabilidades.bolaFuego, 9);
        Host.Step(0.02f);
        poor.SendMessage("habilidad", First);
        Host.Run(0.5f);
        Assert.Equal(0, Host.Count("poder0(Clone)"));

        // Missiles do not spawn an effect; the cast is passed as a LanzarMisiles message to a
        // child, which receives it with the value 20.
        characters missiles = Caster(unidadHabilidades.misiles);
        var launcher = new GameObject("launcher").AddComponent<Recorder>();
        launcher.transform.parent = missiles.transform;
        Host.Step(0.02f);
        missiles.SendMessage("habilidad", First);
        // Checked on the same frame, with no step, so the message is delivered during the
        // habilidad call.
        Assert.Equal(new[] { "LanzarMisiles 20" }, launcher.got);
        Assert.Equal(20, missiles.magia);

        // The charge takes its 10 mana at once; after a second the target has lost 21, three hits
        // of the caster's damage 7.
        characters charger = Caster(unidadHabilidades.envestida);
        charger.alcanceLargo = 10;
        Host.Step(0.02f);
        charger.SendMessage("habilidad", First);
        Assert.Equal(20, charger.magia);
        Host.Run(1f);
        Assert.Equal(target.vidaMax - 21, target.vida);

        // With 100 mana the beam can be held; the laser child starts inactive and is switched on
        // by the attack.
        characters beam = Caster(unidadHabilidades.rayo, 100);
        beam.alcanceLargo = 10;
        beam.rangoVision = 30;
        beam.modoStandbye = false;
        beam.laser = new GameObject("laser");
        beam.laser.transform.parent = beam.transform;
        beam.laser.SetActive(false);
        beam.laser.AddComponent<rayo>();
        // Steps until the laser turns on, for at most 1000 steps (20 seconds).
        for (int i = 0; i < 1000 && !beam.laser.activeSelf; i++) Host.Step(0.02f);
        Assert.True(beam.laser.activeSelf);
        float before = beam.magia;
        Host.Run(0.5f);
        // Over 0.5 seconds the beam drains about 6 mana, about 12 per second, checked with a
        // tolerance for step timing.
        Assert.InRange(before - beam.magia, 5.5f, 6.5f);
        // The beam stays in its second attack phase for at most 175 steps (3.5 seconds), then
        // returns to standby with the laser off.
        for (int i = 0; i < 175 && beam.estado == "atacando2"; i++) Host.Step(0.02f);
        Assert.Equal("standbye", beam.estado);
        Assert.False(beam.laser.activeSelf);

        // With no mana, these three skills still enter the second attack phase but must leave it
        // within 50 steps instead of staying there.
        foreach (var skill in new[] { unidadHabilidades.envestida, unidadHabilidades.rayo, unidadHabilidades.misiles })
        {
            characters drained = Caster(skill, 0);
            drained.modoStandbye = false;
            drained.rangoVision = 30;
            for (int i = 0; i < 500 && drained.estado != "atacando2"; i++) Host.Step(0.02f);
            Assert.Equal("atacando2", drained.estado);
            for (int i = 0; i < 50 && drained.estado == "atacando2"; i++) Host.Step(0.02f);
            Assert.NotEqual("atacando2", drained.estado);
            Object.Destroy(drained.gameObject);
        }
    }

    [Fact]
    public void D2_DamageRulesDeathReportsHealingAndMana()
    {
        Effects();
        Controls();
        var holder = new GameObject("holder");
        Recorder reports = holder.AddComponent<Recorder>();
        characters foe = Spawn(Unit<characters>("foe"), control.NPCM, Vector3.zero, holder);
        foe.identificador = 4;
        Host.Step(0.02f);
        // Plain damage: 100 life minus 30 leaves 70.
        foe.SendMessage("HacerDamage", new Vector2(30, 1));
        Assert.Equal(70, foe.vida);
        foe.SendMessage("HacerDamage", new Vector2(100, 1));
        foe.SendMessage("HacerDamage", new Vector2(100, 1));
        // Two lethal hits report a single death, with the unit's identifier 4, to the parent.
        Assert.Equal(new[] { "conteoSumarMuertes 4" }, reports.got);
        Assert.Equal(0, foe.vida);

        var bossPrefab = Unit<characters>("boss");
        bossPrefab.boss = true;
        characters boss = Spawn(bossPrefab, control.NPCM, Vector3.zero, holder);
        characters rock = Spawn(Unit<characters>("rock", unidadClase.Mineral), control.NPCM, Vector3.zero, holder);
        characters tunnel = Spawn(Unit<characters>("tunnel", unidadClase.construccion), control.NPCM, Vector3.zero, holder);
        tunnel.identificador = 2;
        Host.Step(0.02f);
        reports.got.Clear();
        boss.SendMessage("HacerDamage", new Vector2(500, 1));
        // A mineral loses 10 per hit whatever the amount: 500 leaves 90, and nine more hits of 1
        // bring it to 0.
        rock.SendMessage("HacerDamage", new Vector2(500, 1));
        Assert.Equal(90, rock.vida);
        for (int i = 0; i < 9; i++) rock.SendMessage("HacerDamage", new Vector2(1, 1));
        tunnel.SendMessage("HacerDamage", new Vector2(500, 1));
        // A boss death, a normal unit death (identifier 0), a mineral and a construction each send
        // their own report to the parent, in this order.
        Assert.Equal(new[] { "bossEliminado", "conteoSumarMuertes 0", "conteoSumarMineral", "sumartunelDestruido 2" }, reports.got);
        Host.Step(0.02f);
        // The depleted mineral is destroyed by the next step.
        Assert.True(rock == null);

        characters hero = Spawn(Unit<characters>("hero"), control.player, Vector3.zero, holder);
        hero.raza = 1;
        // Starting at 0 of 30 mana, the hero regains about 6 in one second.
        hero.magiaMax = 30;
        hero.magia = 0;
        Host.Run(1f);
        Assert.InRange(hero.magia, 5.8f, 6.2f);
        hero.SendMessage("HacerDamage", new Vector2(40, 1));
        // 100 minus 40 plus 25 gives 85; a second 25 is capped at the maximum of 100.
        hero.SendMessage("curar", 25);
        Assert.Equal(85, hero.vida);
        hero.SendMessage("curar", 25);
        // Healing also updates the hero's life entry in the shared vidaPersonajes table.
        Assert.Equal((100, 100), (hero.vida, areaPropiedades.vidaPersonajes[1]));
        reports.got.Clear();
        hero.SendMessage("HacerDamage", new Vector2(500, 1));
        // A player death reports conteoSumarMuertesPlayer and saves the day of the year; the body
        // is deactivated within 2.3 seconds.
        Assert.Equal(new[] { "conteoSumarMuertesPlayer" }, reports.got);
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("0muertePlD1"));
        Host.Run(2.3f);
        Assert.False(hero.gameObject.activeSelf);

        // With instant pickup set, a player death reports muertePlayer instead.
        areaPropiedades.recogerInstantaneo = true;
        characters main = Spawn(Unit<characters>("main"), control.player, Vector3.zero, holder);
        Host.Step(0.02f);
        reports.got.Clear();
        main.SendMessage("HacerDamage", new Vector2(500, 1));
        Assert.Equal(new[] { "muertePlayer" }, reports.got);
    }

    [Fact]
    public void D2_BossWaitsAttacksReloadsAndSometimesSubmergesImmune()
    {
        // The target starts 50 units away, out of the boss's reach of 10, so the boss stays in
        // standby at first.
        characters target = Spawn(Unit<characters>("target"), control.NPC, new Vector3(0, 0, 50));
        boss prefab = Unit<boss>("boss", unidadClase.Boss);
        prefab.cabeza = new GameObject("cabeza").transform;
        prefab.cabeza.parent = prefab.transform;
        prefab.alcanceLargo = 10;
        // Navigation is off so the boss keeps its place while its states are tracked.
        prefab.GetComponent<NavMeshAgent>().enabled = false;
        characters boss = Spawn(prefab, control.NPCM, Vector3.zero);
        boss.SendMessage("ColocarObjetivo", target.transform);
        Host.Run(1f);
        Assert.Equal("standbye", boss.estado);
        target.transform.position = new Vector3(0, 0, 5);
        var states = new System.Collections.Generic.List<string>();
        float firstAttack = -1;
        bool hitWhileUnder = false;
        // Records state changes for up to 3000 steps (60 seconds) until the boss submerges, and
        // hits it every frame while it is under.
        for (int i = 0; i < 3000 && !states.Contains("esperarParaEmerge"); i++)
        {
            Host.Step(0.02f);
            if (states.Count == 0 || states.Last() != boss.estado) states.Add(boss.estado);
            if (firstAttack < 0 && boss.estado != "standbye") firstAttack = Time.time;
            // A 50 hit while submerged must not lower the boss's life below 100.
            if (boss.estado == "esperarParaEmerge") { boss.SendMessage("HacerDamage", new Vector2(50, 1)); hitWhileUnder = boss.vida < 100; }
        }
        // Time.time at the first non-standby frame; about one second passed before the target
        // moved, so the boss attacks about two seconds after that.
        Assert.InRange(firstAttack, 3f, 3.1f);
        Assert.Equal("atacando", states[1]);
        Assert.Contains("recargando", states);
        Assert.Equal("esperarParaEmerge", states.Last());
        Assert.False(hitWhileUnder);
        // After 6.1 more seconds the boss is reloading, and 1.3 later back in standby, where a 50
        // hit takes it from 100 to 50.
        Host.Run(6.1f);
        Assert.Equal("recargando", boss.estado);
        Host.Run(1.3f);
        Assert.Equal("standbye", boss.estado);
        boss.SendMessage("HacerDamage", new Vector2(50, 1));
        Assert.Equal(50, boss.vida);
    }
}

/// <summary>
/// Covers the on-screen controls: joystick input from keys or touches, the three action buttons
/// from mouse, keys or touches, hero movement from clicks, and turning while attacking.
/// </summary>
public class UserControlTests : GameTest
{
    /// <summary>
    /// Builds a keyboard-enabled controls root with three GUITexture buttons at viewport x 0.8, 0.9
    /// and 0.7, two sets of four button textures, and a joystick child.
    /// </summary>
    static controles ControlsWithButtons(out Joystick stick)
    {
        var root = Make("Stickcontrol");
        var pad = root.AddComponent<controles>();
        pad.teclado = true;
        GUITexture Button(string name, float x)
        {
            var b = Make(name, root);
            b.transform.position = new Vector3(x, 0.1f, 0);
            var t = b.AddComponent<GUITexture>();
            // 80-pixel buttons centred on their position; the touch tests put boton1 at 640,
            // boton2 at 720 and boton3 at 560 pixels.
            t.pixelInset = new Rect(-40, -40, 80, 80);
            return t;
        }
        pad.boton1 = Button("boton1", 0.8f);
        pad.boton2 = Button("boton2", 0.9f);
        pad.boton3 = Button("boton3", 0.7f);
        // Four textures per button, named by index, so the test can tell which set is shown for a
        // slot.
        pad.imagenes1 = Enumerable.Range(0, 4).Select(i => new Texture2D(1, 1) { name = "ataque" + i }).ToArray();
        pad.imagenes2 = Enumerable.Range(0, 4).Select(i => new Texture2D(1, 1) { name = "habilidad" + i }).ToArray();
        // The joystick's GUITexture is 100 pixels square; its centre matches (80, 48) in the touch
        // coordinates.
        var stickGo = Make("joystick", root, "controles");
        stickGo.transform.position = new Vector3(0.1f, 0.1f, 0);
        stickGo.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
        stick = stickGo.AddComponent<Joystick>();
        return pad;
    }

    [Fact]
    public void D3_JoystickReadsKeysOnDesktopAndItsTouchPadOnAndroid()
    {
        controles pad = ControlsWithButtons(out Joystick stick);
        pad.gameObject.SetActive(true);
        // On desktop the joystick follows the pad's keyboard mode.
        Assert.True(stick.teclado);
        // W gives up (0, 1); Ctrl and the left mouse button set their own flags, and releasing
        // them clears all three.
        Host.Press(KeyCode.W); Host.Press(KeyCode.LeftControl); Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Assert.Equal(new Vector2(0, 1), stick.position);
        Assert.True(stick.presionandoTeclas && stick.ctrl && stick.mouse1);
        Host.Release(KeyCode.W); Host.Release(KeyCode.LeftControl); Host.Release(KeyCode.Mouse0);
        Host.Step(0.02f);
        Assert.Equal(Vector2.zero, stick.position);
        Assert.False(stick.presionandoTeclas || stick.ctrl || stick.mouse1);

        // Reset clears the simulated input and platform before the Android run.
        Host.Reset();
        Host.Platform = RuntimePlatform.Android;
        pad = ControlsWithButtons(out stick);
        pad.gameObject.SetActive(true);
        Assert.False(stick.teclado);
        // A touch 25 right and 40 up from the centre, over a 50-pixel half-width, gives (0.5,
        // 0.8).
        Host.Touches = new[] { new Touch { position = new Vector2(80 + 25, 48 + 40) } };
        Host.Step(0.02f);
        Assert.Equal(new Vector2(0.5f, 0.8f), stick.position);
        // A touch outside the stick pad sends the stick back to zero.
        Host.Touches = new[] { new Touch { position = new Vector2(400, 400) } };
        Host.Step(0.02f);
        Assert.Equal(Vector2.zero, stick.position);
    }

    [Fact]
    public void D3_ButtonsFollowTheMouseOrTouchesLockAndShowTheSelectedHero()
    {
        MainCamera();
        var boton = new GameObject("menuBoton") { tag = "boton" };
        boton.transform.position = new Vector3(0, 0, 10);
        boton.AddComponent<BoxCollider>();
        controles pad = ControlsWithButtons(out _);
        pad.gameObject.SetActive(true);
        // Right mouse sets the second button; left mouse held with D sets the first.
        Host.MousePosition = new Vector3(10, 10, 0);
        Host.Press(KeyCode.Mouse1);
        Host.Step(0.02f);
        Assert.Equal(new[] { false, true }, controles.botones.Take(2));
        Host.Release(KeyCode.Mouse1);
        Host.Press(KeyCode.Mouse0); Host.Press(KeyCode.D);
        Host.Step(0.02f);
        Assert.Equal(new[] { true, false }, controles.botones.Take(2));
        // Moving the pointer over a boton-tagged collider clears both buttons and hides the
        // cursor.
        Host.MousePosition = Host.ScreenPoint(boton.transform.position);
        Host.Step(0.02f);
        Assert.Equal(new[] { false, false }, controles.botones.Take(2));
        Assert.False(Screen.showCursor);

        // A disabled slot loses its texture and ignores input until activar re-enables it.
        pad.dasactivar(0);
        Assert.Null(pad.boton1.texture);
        Host.MousePosition = new Vector3(10, 10, 0);
        Host.Step(0.02f);
        Assert.False(controles.botones[0]);
        pad.activar(0);
        // Changing the current position of slot 0 to 2 switches both buttons to the textures with
        // index 2.
        areaPropiedades.posicionActual[0] = 2;
        Host.Step(0.02f);
        Assert.True(controles.botones[0]);
        Assert.Equal(("ataque2", "habilidad2"), (pad.boton1.texture.name, pad.boton2.texture.name));
        Host.Release(KeyCode.Mouse0); Host.Release(KeyCode.D);

        Host.Reset();
        Host.Platform = RuntimePlatform.Android;
        pad = ControlsWithButtons(out _);
        pad.gameObject.SetActive(true);
        // Touches at 720, 640 and 560 map to the second, first and third buttons in turn.
        Host.Touches = new[] { new Touch { position = new Vector2(720, 48) } };
        Host.Step(0.02f);
        Assert.Equal(new[] { false, true }, controles.botones.Take(2));
        Host.Touches = new[] { new Touch { position = new Vector2(640, 48) } };
        Host.Step(0.02f);
        Assert.Equal(new[] { true, false }, controles.botones.Take(2));
        Host.Touches = new[] { new Touch { position = new Vector2(560, 48) } };
        Host.Step(0.02f);
        Assert.Equal(new[] { false, false, true }, controles.botones);
    }

    /// <summary>
    /// Builds a short-range player hero with damage 10 and vision range 30.
    /// </summary>
    static characters Hero(Vector3 at)
    {
        characters prefab = Unit<characters>("hero", damage: 10);
        prefab.tipo = tipoUnidad.corta;
        prefab.rangoVision = 30;
        var go = (GameObject)Object.Instantiate(prefab.gameObject, at, Quaternion.identity);
        go.SendMessage("tipoIA", control.player);
        return go.GetComponent<characters>();
    }

    [Fact]
    public void D3_KeysMoveTheHeroAClickWalksOrChasesAndHitsAnEnemyAndCtrlClickAttacksInPlace()
    {
        Effects();
        var cam = MainCamera();
        cam.transform.position = new Vector3(0, 30, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        // A 200-unit ground collider on layer 12 gives click raycasts from the top-down camera
        // something to hit.
        var ground = new GameObject("suelo") { layer = 12 };
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        ControlsWithButtons(out _).gameObject.SetActive(true);
        characters hero = Hero(Vector3.zero);
        // Holding W for one second moves the hero along +z by between 2.5 and 4 units, with no
        // sideways drift.
        Host.Press(KeyCode.W);
        Host.Run(1f);
        Host.Release(KeyCode.W);
        Assert.InRange(hero.transform.position.z, 2.5f, 4f);
        Assert.Equal(0, hero.transform.position.x, 2);

        // A single click on the ground walks the hero to that point within 4 seconds.
        Host.MousePosition = Host.ScreenPoint(new Vector3(-10, 0, 0));
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.Release(KeyCode.Mouse0);
        Host.Run(4f);
        Assert.True(Vector3.Distance(hero.transform.position, new Vector3(-10, 0, 0)) < 0.5f);

        // A standby foe with vision 1, so it does not start a fight on its own.
        characters foe = Unit<characters>("foe");
        foe.modoStandbye = true;
        foe.rangoVision = 1;
        var foeGo = (GameObject)Object.Instantiate(foe.gameObject, new Vector3(-10, 0, 8), Quaternion.identity);
        foeGo.SendMessage("tipoIA", control.NPCM);
        foe = foeGo.GetComponent<characters>();
        Host.Step(0.02f);
        Host.MousePosition = Host.ScreenPoint(foe.transform.position);
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.Release(KeyCode.Mouse0);
        Host.Run(4f);
        // Clicking the foe makes the hero close in to within 3.5 units and hit it; the life lost
        // is a multiple of the hero's damage 10.
        Assert.InRange(Vector3.Distance(hero.transform.position, foe.transform.position), 0, 3.5f);
        Assert.True(foe.vida < 100);
        Assert.Equal(0, (100 - foe.vida) % 10);

        Vector3 stand = hero.transform.position;
        int before = foe.vida;
        Host.MousePosition = Host.ScreenPoint(new Vector3(20, 0, -20));
        // Holding Ctrl while clicking attacks without moving, so the hero stays within 0.1 of
        // where it stood.
        Host.Press(KeyCode.LeftControl);
        Host.Press(KeyCode.Mouse0);
        Host.Run(1.5f);
        Assert.True(Vector3.Distance(stand, hero.transform.position) < 0.1f);
        Assert.True(hero.atacando);

        Object.Destroy(hero.gameObject);
        // A copy without a NavMeshAgent must neither move on W nor log an exception when given
        // player control.
        characters cannon = Unit<characters>("cannon");
        Object.Destroy(cannon.GetComponent<NavMeshAgent>());
        Host.Step(0.02f);
        cannon = ((GameObject)Object.Instantiate(cannon.gameObject, new Vector3(30, 0, 0), Quaternion.identity)).GetComponent<characters>();
        cannon.SendMessage("tipoIA", control.player);
        Host.Run(0.5f);
        Host.Release(KeyCode.LeftControl);
        Host.Press(KeyCode.W);
        Host.Run(0.5f);
        Assert.Equal(new Vector3(30, 0, 0), cannon.transform.position);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void D3_AnAttackingHeroTurnsWhereTheStickPoints()
    {
        Effects();
        Host.Platform = RuntimePlatform.Android;
        controles pad = ControlsWithButtons(out _);
        pad.gameObject.SetActive(true);
        characters hero = Hero(Vector3.zero);
        hero.transform.rotation = Quaternion.Euler(0, 180, 0);
        Host.Step(0.02f);
        // The attack touch is on boton1 and the stick touch 40 pixels above the stick centre, so
        // the stick points straight up.
        Vector2 attack = new Vector2(640, 48), stickUp = new Vector2(80, 88);
        Host.Touches = new[] { new Touch { position = stickUp }, new Touch { position = attack } };
        Host.Step(0.02f);
        // Releasing the stick while still attacking must leave the hero turned toward +z, though
        // it started facing away.
        Host.Touches = new[] { new Touch { position = attack } };
        Host.Run(0.3f);
        Assert.True(hero.transform.forward.z > 0.9f);
    }
}

/// <summary>
/// Covers animacionPlayer's mapping from state names to clips, speeds and wrap modes, the walking
/// attack blend with a shoulder, and ninja's clip playback.
/// </summary>
public class AnimationTests : GameTest
{
    /// <summary>
    /// Builds a model with every clip slot filled from one Animation, optionally with a shoulder,
    /// an arm under it and legs, then runs one frame.
    /// </summary>
    static animacionPlayer Model(bool withShoulder, out Animation anim)
    {
        var go = Make("model");
        anim = go.AddComponent<Animation>();
        var player = go.AddComponent<animacionPlayer>();
        Animation a = anim;
        // Local helper so each clip comes from the same Animation component.
        AnimationClip C(string n) => Clip(a, n);
        player.idleAnimacion = C("idle"); player.idleAnimacion2 = C("idle2"); player.runAnimacion = C("run");
        player.atack1Animacion = C("atack1"); player.atack2Animacion = C("atack2"); player.atack3Animacion = C("atack3");
        player.magiaAnimacion = C("magia"); player.muerteAnimacion = C("muerte"); player.saltoAnimacion = C("salto");
        player.walkingAnimacion = C("walking"); player.AtackWalkingAnimacion = C("atackWalking"); player.backWalkingAnimacion = C("backWalking");
        if (withShoulder)
        {
            player.shoulder = Make("shoulder", go).transform;
            Make("arm", player.shoulder.gameObject);
            Make("legs", go);
        }
        go.SetActive(true);
        Host.Step(0.02f);
        return player;
    }

    [Fact]
    public void D4_EachStatePlaysItsClipWithItsSpeedAndWrapMode()
    {
        animacionPlayer model = Model(false, out Animation anim);
        // With no message yet the model idles in a loop at speed 0.3.
        Assert.Equal(("idle", WrapMode.Loop, 0.3f), (anim.playing, anim["idle"].wrapMode, anim["idle"].speed));
        void Check(string state, string clip, WrapMode wrap, float speed)
        {
            model.SendMessage("cambiaranimacion", state);
            Assert.Equal((clip, wrap, speed), (anim.playing, anim[clip].wrapMode, anim[clip].speed));
        }
        Check("Run", "run", WrapMode.Loop, 0.8f);
        // Atack4 plays the atack1 clip once at 0.6, while Atack2 loops its own clip.
        Check("Atack4", "atack1", WrapMode.Once, 0.6f);
        Check("Atack2", "atack2", WrapMode.Loop, 0.6f);
        Check("Salto", "salto", WrapMode.ClampForever, 0.5f);
        Check("muerte", "muerte", WrapMode.ClampForever, 0.5f);
        // An unknown state name leaves the current clip playing.
        model.SendMessage("cambiaranimacion", "nada");
        Assert.Equal("muerte", anim.playing);
        // The time is moved forward so the check can show that Magia restarts the clip from 0.
        anim["magia"].time = 0.7f;
        model.SendMessage("cambiaranimacion", "Magia");
        Assert.Equal((0f, WrapMode.Once, 0.6f), (anim["magia"].time, anim["magia"].wrapMode, anim["magia"].speed));
        Assert.Equal("idle", anim.playing);
    }

    [Fact]
    public void D4_AHerosCastSetsItsModelsAttackWalkSpeed()
    {
        Effects();
        Controls();
        characters prefab = Unit<characters>("hero");
        prefab.habilidad1 = new[] { unidadHabilidades.bolaFuego };
        prefab.magia = 30;
        prefab.delay = 0.1f;
        var hero = ((GameObject)Object.Instantiate(prefab.gameObject)).GetComponent<characters>();
        hero.SendMessage("tipoIA", control.player);
        animacionPlayer model = Model(false, out Animation anim);
        model.transform.parent = hero.transform;
        hero.modelo = model.gameObject;
        anim["atackWalking"].speed = 0;
        hero.SendMessage("habilidad", (object)0);
        Host.Run(0.5f);
        // The hero's cast must set its child model's atackWalking speed back to 1 after the test
        // zeroed it.
        Assert.Equal(1f, anim["atackWalking"].speed);
    }

    [Fact]
    public void D4_WithAShoulderAttackingWhileWalkingBlendsTheLegsAndTheAttackLayer()
    {
        // With a shoulder, Atack2 runs walking and atackWalking together instead of switching
        // clips.
        animacionPlayer model = Model(true, out Animation anim);
        Transform shoulder = model.shoulder;
        model.SendMessage("cambiaranimacion", "Atack2");
        AnimationState walk = anim["walking"], attack = anim["atackWalking"];
        Assert.True(walk.enabled && attack.enabled);
        // The attack layer is 10 at weight 0.5 and mixes only the shoulder and arm; walking mixes
        // the legs at speed 0.5.
        Assert.Equal((10, 0.5f, 0.5f), (attack.layer, attack.weight, walk.speed));
        Assert.Contains(shoulder, attack.mixingTransforms);
        Assert.Contains(shoulder.Find("arm"), attack.mixingTransforms);
        Assert.DoesNotContain(shoulder, walk.mixingTransforms);
        Assert.Contains(model.transform.Find("legs"), walk.mixingTransforms);
        // backWalking reverses the walk speed to -0.5; Standbye turns the attack layer off.
        model.SendMessage("cambiarSubAnimacion", "backWalking");
        Assert.Equal(-0.5f, walk.speed);
        model.SendMessage("cambiaranimacion", "Standbye");
        Assert.False(attack.enabled);

        var ninjaGo = Make("ninja");
        var ninjaAnim = ninjaGo.AddComponent<Animation>();
        Clip(ninjaAnim, "kick");
        ninjaGo.AddComponent<ninja>();
        ninjaGo.SetActive(true);
        ninjaGo.SendMessage("PlayAnimationClip", "kick");
        Assert.True(ninjaAnim.IsPlaying("kick"));
        // A clip name the ninja's Animation lacks leaves the kick clip playing.
        ninjaGo.SendMessage("PlayAnimationClip", "fly");
        Assert.True(ninjaAnim.IsPlaying("kick"));
    }
}
