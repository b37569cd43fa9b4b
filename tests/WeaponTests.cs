/*
 * Tests weapons, pickups and fog. Targets carry a Recorder that logs each message they receive
 * (for example "HacerDamage 12"), so damage shows up as strings. Each test triggers a behaviour,
 * advances time with Host.Step or Host.Run, then checks those logs, clone counts by name,
 * positions and rigidbody velocities.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class WeaponTests : GameTest
{
    /// <summary>
    /// The default tag "enemigo" on layer 9 marks an enemy; heroes here use "jugador" on layer 8.
    /// The BoxCollider lets physics queries and triggers find the target.
    /// </summary>
    static Recorder Target(string name, Vector3 at, string tag = "enemigo", int layer = 9)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = at;
        go.AddComponent<BoxCollider>();
        return go.AddComponent<Recorder>();
    }

    [Fact]
    public void D5_MissilesRiseSeekTheNearestEnemyAndExplodeOnIt()
    {
        // near is about 3.6 units from the origin and far is 5, so both missiles pick near.
        Recorder near = Target("near", new Vector3(2, 0, 3)), far = Target("far", new Vector3(-4, 0, -3));
        var rise = new GameObject("rise").transform;
        rise.position = new Vector3(0, 5, 0);
        missilScript missile = Blank("misil").AddComponent<missilScript>();
        missile.pos1 = rise;
        missile.explosion = Blank("boom");
        // Each child tube fires one missile: two tubes give two clones but only a single sound.
        var launcher = Make("lanzadera");
        var lanzadera = launcher.AddComponent<LanzaderaMissilScript>();
        lanzadera.misil = missile.gameObject;
        Make("tubo0", launcher).transform.localPosition = new Vector3(-0.5f, 0, 0);
        Make("tubo1", launcher).transform.localPosition = new Vector3(0.5f, 0, 0);
        launcher.SetActive(true);
        launcher.SendMessage("LanzarMisiles", 12);
        Assert.Equal(2, Host.Count("misil(Clone)"));
        Assert.Equal(1, Host.Count("One shot audio"));
        // Within 2.1 s both missiles hit near for 12 each, then remove themselves and leave two
        // explosions.
        Host.Run(2.1f);
        Assert.Equal(new[] { "HacerDamage 12", "HacerDamage 12" }, near.got);
        Assert.Empty(far.got);
        Assert.Equal(0, Host.Count("misil(Clone)"));
        Assert.Equal(2, Host.Count("boom(Clone)"));
    }

    [Fact]
    public void D5_PowersFlyByTheirForceAndHitWhatTheyTouch()
    {
        Recorder target = Target("target", new Vector3(0, 0, 4));
        poderes power = Blank("poder").AddComponent<poderes>();
        power.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        power.gameObject.AddComponent<Rigidbody>().useGravity = false;
        // A force of 500 along z gives the asserted speed of 10, which is 500 × 0.02, the step
        // size used here.
        power.fuerzas = new Vector3(0, 0, 500);
        power.instantaneo = true;
        power.explosion = Blank("boom");
        Host.Step(0.02f);
        var shot = (GameObject)Object.Instantiate(power.gameObject, Vector3.zero, Quaternion.identity);
        shot.SendMessage("ponerDamage", 9);
        Assert.Equal(10f, shot.rigidbody.velocity.z, 3);
        // In 0.5 s the shot reaches the target at z 4, sends 9 damage, is destroyed and leaves its
        // explosion parented to the target.
        Host.Run(0.5f);
        Assert.Equal(new[] { "HacerDamage 9" }, target.got);
        Assert.True(shot == null);
        Assert.Equal(target.transform, GameObject.Find("boom(Clone)").transform.parent);

        // The camera looks straight down, so the mouse point maps onto the ground at (5, 0.5, 5).
        var cam = MainCamera();
        cam.transform.position = new Vector3(0, 30, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        new GameObject("suelo").AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var meteor = Make("meteoro");
        meteor.transform.position = new Vector3(0, 20.7f, 0);
        var rock = Blank("roca");
        rock.AddComponent<Rigidbody>().useGravity = false;
        meteor.AddComponent<meteoro>().cw = rock;
        meteor.SetActive(true);
        Host.MousePosition = Host.ScreenPoint(new Vector3(5, 0.5f, 5));
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.Release(KeyCode.Mouse0);
        // The rock appears 100 units along +x from the clicked point at height 20, at (105, 20,
        // 5), and moves back along −x with no z drift.
        Rigidbody fall = GameObject.Find("roca(Clone)").rigidbody;
        Assert.True(Vector3.Distance(new Vector3(105, 20, 5), fall.transform.position) < 0.01f);
        Assert.True(fall.velocity.x < 0 && System.Math.Abs(fall.velocity.z) < 0.01f);
    }

    [Fact]
    public void D5_SpikesDropWaitAndRiseHurtingWhatStaysOnThemAndRaysHurtTheirFoesSide()
    {
        // Layer 11 on the group is expected on each spike after ponerDamage.
        var group = Make("pinchos");
        group.layer = 11;
        var pinchos = group.AddComponent<pinchos>();
        collisionPinchos[] spikes = Enumerable.Range(0, 2).Select(i =>
        {
            var spike = Make("pincho" + i, group);
            spike.transform.position = new Vector3(i * 3, 3.5f, 0);
            spike.AddComponent<BoxCollider>().isTrigger = true;
            return spike.AddComponent<collisionPinchos>();
        }).ToArray();
        group.SetActive(true);
        // The victim stands under the first spike.
        Recorder victim = Target("victim", new Vector3(0, 0, 0), "jugador", 8);
        victim.gameObject.AddComponent<Rigidbody>().useGravity = false;
        group.SendMessage("ponerDamage", 6);
        Assert.All(spikes, s => Assert.Equal(11, s.gameObject.layer));
        // Timeline: nothing happens in the first 0.3 s. By 0.55 s the spikes are at y 0 and the
        // first contact sends 0 damage; later hits send 6, and 2.5 s on the spikes are back at
        // 3.5.
        Host.Run(0.3f);
        Assert.Empty(victim.got);
        Host.Run(0.25f);
        Assert.Equal(0f, spikes[1].transform.position.y);
        Assert.Equal("HacerDamage 0", victim.got[0]);
        Host.Run(0.1f);
        Assert.All(victim.got.Skip(1), g => Assert.Equal("HacerDamage 6", g));
        Host.Run(2.5f);
        Assert.Equal(3.5f, spikes[1].transform.position.y, 3);

        // The player ray's hits land on the enemy at z 10 and the NPCM ray's on the ally at z 20,
        // once per step over two steps, with 5 and 1 as the recorded amounts.
        Recorder enemy = Target("enemy", new Vector3(0, 0, 10)), ally = Target("ally", new Vector3(0, 0, 20), "jugador", 8);
        rayo Beam(controlado side, Vector3 at)
        {
            var go = Make("rayo");
            go.transform.position = at;
            var ray = go.AddComponent<rayo>();
            ray.control = side;
            go.SetActive(true);
            return ray;
        }
        Beam(controlado.player, new Vector3(0, 0, 5)).ponerDamg(2);
        Beam(controlado.NPCM, new Vector3(0, 0, 5));
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(new[] { "HacerDamage 5", "HacerDamage 5" }, enemy.got);
        Assert.Equal(new[] { "HacerDamage 1", "HacerDamage 1" }, ally.got);
    }

    [Fact]
    public void D5_HealStoneHealsHeroesWithinItsRadiusEveryInterval()
    {
        Effects();
        Controls();
        // Heroes get NPC control and 50 health; near is 3 units from the stone and far is 9.
        characters Hero(string name, Vector3 at)
        {
            var go = (GameObject)Object.Instantiate(Unit<characters>(name).gameObject, at, Quaternion.identity);
            go.SendMessage("tipoIA", control.NPC);
            go.GetComponent<characters>().vida = 50;
            return go.GetComponent<characters>();
        }
        characters near = Hero("near", new Vector3(3, 0, 0)), far = Hero("far", new Vector3(9, 0, 0));
        var stone = Make("healStone");
        stone.AddComponent<healStone>();
        stone.SetActive(true);
        // The first step heals near to 70 and leaves far at 50; the next heal comes between 1.92 s
        // and 2.12 s, bringing near to 90.
        Host.Step(0.02f);
        Assert.Equal((70, 50), (near.vida, far.vida));
        Host.Run(1.9f);
        Assert.Equal(70, near.vida);
        Host.Run(0.2f);
        Assert.Equal(90, near.vida);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void D5_BossWeaponsAcidTentaclesAndEmitters()
    {
        // The boss holds a disabled laser, an acid ball template and a tentacle template whose
        // body child records messages.
        var bossGo = Make("boss");
        var receptor = bossGo.AddComponent<bossReceptor>();
        receptor.laser = Make("laser", bossGo);
        var beam = receptor.laser.AddComponent<rayo>();
        receptor.laser.SetActive(false);
        var acid = Blank("acido");
        acid.AddComponent<Rigidbody>().useGravity = false;
        receptor.acidoBola = acid;
        var tentacles = Blank("tentaculos");
        var body = new GameObject("cuerpo");
        body.transform.parent = tentacles.transform;
        body.AddComponent<Recorder>();
        var tb = tentacles.AddComponent<tentaclesBoss>();
        tb.tentaculos = body.transform;
        tb.posiciones = Enumerable.Range(0, 3).Select(i => { var p = new GameObject("t" + i); p.transform.parent = tentacles.transform; p.transform.localPosition = new Vector3(i, 4, 0); return p.transform; }).ToArray();
        receptor.tentaculos = tentacles;
        Recorder final = bossGo.AddComponent<Recorder>();
        bossGo.transform.position = new Vector3(10, 5, 0);
        bossGo.SetActive(true);

        // atack0 turns the laser on, and stop turns it off.
        bossGo.BroadcastMessage("atack0", bossGo.transform);
        Assert.True(receptor.laser.activeSelf);
        bossGo.BroadcastMessage("stop");
        Assert.False(receptor.laser.activeSelf);
        // atack1 throws seven acid balls within 2.6 s, all moving upward.
        bossGo.BroadcastMessage("atack1", bossGo.transform);
        Host.Run(2.6f);
        Assert.Equal(7, Host.Count("acido(Clone)"));
        Assert.True(GameObject.Find("acido(Clone)").rigidbody.velocity.y > 0);
        // atack2 places a tentacle clone under the boss at x 12, y 0, and the body leaves the
        // clone to play its emerge animation first. Then: the boss receives "tentaculosBoss 3" 1.8
        // s later, the body plays its death 1.5 s after that, and both are gone 1.6 s later.
        bossGo.BroadcastMessage("atack2", bossGo.transform);
        Host.Run(0.6f);
        GameObject spawned = GameObject.Find("tentaculos(Clone)");
        Assert.Equal((bossGo.transform, 12f, 0f), (spawned.transform.parent, spawned.transform.position.x, spawned.transform.position.y));
        Recorder bodyRec = GameObject.Find("cuerpo").GetComponent<Recorder>();
        Assert.Null(bodyRec.transform.parent);
        Assert.Equal("cambiaranimacion emerger", bodyRec.got[0]);
        Host.Run(1.8f);
        Assert.Equal(new[] { "tentaculosBoss 3" }, final.got);
        Host.Run(1.5f);
        Assert.Equal("cambiaranimacion muerte", bodyRec.got.Last());
        Host.Run(1.6f);
        Assert.Equal(0, Host.Count("tentaculos(Clone)") + Host.Count("cuerpo"));

        // prenderParticulas turns emission on, and it switches off again within 1.1 s.
        var emitter = Make("emisor");
        var particles = emitter.AddComponent<ParticleSystem>();
        emitter.AddComponent<acidoEmiter>();
        emitter.SetActive(true);
        particles.enableEmission = false;
        emitter.SendMessage("prenderParticulas");
        Assert.True(particles.enableEmission);
        Host.Run(1.1f);
        Assert.False(particles.enableEmission);
    }
}

public class PickupAndFogTests : GameTest
{
    [Fact]
    public void D6_CrystalsFlyToTheNearestLivingHeroAndAreCollectedAndSaved()
    {
        // Saved slot data with two living heroes; Area builds them, and 2.6 s of running lets them
        // spawn.
        areaPropiedades.posicionActual = new[] { 0, 1, 0 };
        areaPropiedades.vidaPersonajes = new[] { 200, 150, 0, 0 };
        areaPropiedades.bloqueos = new[] { 1, 1, 0, 1 };
        inteligeniaNPC npc = Area();
        npc.gameObject.SetActive(true);
        Host.Run(2.6f);
        characters first = inteligeniaNPC.jugadores[0].GetComponent<characters>(), second = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        second.transform.position = new Vector3(0, 0, -20);
        // Each piece is worth 25; cristal, escama and marfil go to different saved totals.
        cristalDistancia Piece(tipe kind, Vector3 at)
        {
            var go = Make("pieza " + kind);
            go.transform.position = at;
            var piece = go.AddComponent<cristalDistancia>();
            piece.tipo = kind;
            piece.valor = 25;
            go.SetActive(true);
            return piece;
        }
        // With the second hero moved 20 away, the first hero at the origin draws in the crystal 5
        // away and the scale 6 away within 0.5 s, saving 25 to "0gr0" and to "0et0". The ivory 10
        // away stays put, and the two pickups play one sound.
        cristalDistancia crystal = Piece(tipe.cristal, new Vector3(5, 0, 0)), scale = Piece(tipe.escama, new Vector3(0, 0, 6)), far = Piece(tipe.marfil, new Vector3(10, 0, 0));
        first.transform.position = Vector3.zero;
        Host.Run(0.2f);
        Assert.True(crystal != null && crystal.transform.position.x < 4.9f);
        Host.Run(0.3f);
        Assert.True(crystal == null && scale == null);
        Assert.Equal((25, 25, 0), (PlayerPrefs.GetInt("0gr0"), PlayerPrefs.GetInt("0et0"), areaPropiedades.marfil));
        Assert.Equal(new Vector3(10, 0, 0), far.transform.position);
        Assert.Equal(1, Host.Count("One shot audio"));

        // After the first hero dies, the second hero, now 6 away from the ivory, collects it
        // within a second.
        first.SendMessage("HacerDamage", new Vector2(1000, 1));
        second.transform.position = new Vector3(10, 0, 6);
        Host.Run(1f);
        Assert.True(far == null);
        Assert.Equal(25, PlayerPrefs.GetInt("0ar0"));
    }

    [Fact]
    public void D6_GeneratorScattersTwoToSixPiecesAtOneFixedStepOfForce()
    {
        // The scene is rebuilt five times because the piece count may differ between runs; each
        // run must give 2 to 6 pieces, all at the same speed.
        for (int run = 0; run < 5; run++)
        {
            Host.Reset();
            var piece = Scenes.Blank("pieza");
            piece.AddComponent<Rigidbody>().useGravity = false;
            var gen = Make("generador");
            gen.AddComponent<cristalesGenerator>().Objeto = piece;
            Make("p", gen).transform.localPosition = new Vector3(0, 0, 5);
            gen.SetActive(true);
            Host.Step(0.02f);
            Assert.InRange(Host.Count("pieza(Clone)"), 2, 6);
            Assert.All(Host.SceneObjects.Where(g => g.name == "pieza(Clone)"),
                g => Assert.Equal(10 * (1 - 5 / 10f) * Time.fixedDeltaTime, g.rigidbody.velocity.magnitude, 3));
        }
    }

    /// <summary>
    /// The mesh bounds span 400 × 400 around the origin, the area the fog texture covers.
    /// </summary>
    static fog Fog(params Transform[] players)
    {
        var go = Make("fog");
        go.AddComponent<Renderer>().sharedMaterial = new Material();
        go.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(400, 0, 400)) };
        var f = go.AddComponent<fog>();
        f.fogId = 1;
        f.players = players;
        go.SetActive(true);
        return f;
    }

    /// <summary>
    /// Reads the texture the fog put on its material.
    /// </summary>
    static Texture2D Cells(fog f) => (Texture2D)f.renderer.sharedMaterial.mainTexture;

    [Fact]
    public void D7_FogClearsUnderHeroesAndCleanPointsAndIsSavedAndRestoredPerSlot()
    {
        // The hero at (−190, −190) sits in the corner cell, which is black before the first step
        // and clear after it. The asserted cells fit 25-unit cells over the 400 units; for
        // example, (10 + 200) / 25 = 8.4 gives pixel 8.
        areaPropiedades.slot = 1;
        var hero = new GameObject("hero").transform;
        hero.position = new Vector3(-190, 0, -190);
        fog f = Fog(hero);
        Assert.Equal(Color.black, Cells(f).GetPixel(0, 0));
        Host.Step(0.02f);
        Assert.Equal(Color.clear, Cells(f).GetPixel(0, 0));
        f.SendMessage("cleanFog", new Vector3(10, 0, 10));
        Assert.Equal(Color.clear, Cells(f).GetPixel(8, 8));
        // Moving the hero beyond the bounds and cleaning at x −230 change no cell, so the
        // 256-character save holds 254 '1's and differs only at the two cleared cells.
        hero.position = new Vector3(210, 0, -190);
        Host.Step(0.02f);
        f.SendMessage("cleanFog", new Vector3(-230, 0, 10));
        f.SendMessage("grabarColores");
        string saved = PlayerPrefs.GetString("1fg1");
        Assert.Equal(256, saved.Length);
        Assert.Equal(254, saved.Count(c => c == '1'));

        // A fog built with no players restores the save: (8, 8) is clear and (1, 1) is black.
        // After a saved "null", (8, 8) is black again.
        fog restored = Fog();
        Assert.Equal(Color.clear, Cells(restored).GetPixel(8, 8));
        Assert.Equal(Color.black, Cells(restored).GetPixel(1, 1));
        PlayerPrefs.SetString("1fg1", "null");
        Assert.Equal(Color.black, Cells(Fog()).GetPixel(8, 8));
    }
}
