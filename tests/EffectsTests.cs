/*
 * Checks camera and effect behaviours by stepping simulated time and comparing positions, scales,
 * colours, timers and spawned objects with values worked out from the fields each test sets. Tests
 * wire components by hand, assigning the transforms and assets they need before SetActive, then
 * advance with Host.Step or Host.Run and read the results. Most expected numbers follow from a
 * speed multiplied by the elapsed time. Several use a tolerance or a range because the exact frame
 * of a change is not pinned down. Spawned objects are found by their '(Clone)' or 'One shot audio'
 * names.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class CameraTests : GameTest
{
    [Fact]
    public void D8_FollowCameraKeepsItsOffsetAndGlidesWhenTheSelectedHeroChanges()
    {
        var a = new GameObject("a").transform;
        var b = new GameObject("b").transform;
        b.position = new Vector3(30, 0, 0);
        // camaraSeguir.target is static, so the two hero transforms are set on the class before
        // the camera exists; areaPropiedades.selector picks which one is followed.
        camaraSeguir.target[0] = a;
        camaraSeguir.target[1] = b;
        var cam = Make("camara").AddComponent<camaraSeguir>();
        // posicionY and posicionZ are the offset from the target. With a at the origin the camera
        // sits at (0, 10, -5); moving a to x=2 moves it to (2, 10, -5).
        cam.posicionY = 10;
        cam.posicionZ = -5;
        cam.gameObject.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(0, 10, -5), cam.transform.position);
        a.position = new Vector3(2, 0, 0);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(2, 10, -5), cam.transform.position);
        // Setting selector to 1 starts a glide: cambiandoCamaras turns true, and one frame later x
        // is about 2.6 on its way from 2 to 30. Within half a second the glide ends and the camera
        // holds b's offset.
        areaPropiedades.selector = 1;
        Host.Step(0.02f);
        Assert.True(camaraSeguir.cambiandoCamaras);
        Host.Step(0.02f);
        Assert.Equal(2.6f, cam.transform.position.x, 2);
        Host.Run(0.5f);
        Assert.False(camaraSeguir.cambiandoCamaras);
        Host.Step(0.02f);
        Assert.Equal(new Vector3(30, 10, -5), cam.transform.position);
        // desactivarCamara(true) stops the following, so moving b back to the origin leaves the
        // camera at x=30.
        cam.desactivarCamara(true);
        b.position = Vector3.zero;
        Host.Step(0.02f);
        Assert.Equal(30, cam.transform.position.x);
    }

    [Fact]
    public void D8_MenuCameraCyclesItsShotsThroughTheOrbitCamera()
    {
        var target = new GameObject("point");
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        var orbit = Make("orbit").AddComponent<camaraControlador>();
        orbit.target = target.transform;
        orbit.gameObject.SetActive(true);
        var menu = Make("menu").AddComponent<camaraMenu>();
        menu.camara = orbit.gameObject;
        menu.camaraPoint = target;
        menu.vistasObjetivos = new[] { new GameObject("v0").transform, new GameObject("v1").transform };
        menu.vistasObjetivos[1].position = new Vector3(0, 0, 50);
        menu.targetPosition = new GameObject("goal").transform;
        menu.gameObject.SetActive(true);
        // The first frame sets the orbit camera to distance 30 and height -31. The next frame
        // places it, within 0.5, at the target's position plus (0, -31, -30) turned by the
        // target's yaw.
        Host.Step(0.02f);
        Assert.Equal((30.0, -31.0), (orbit.distance2, orbit.distanceAltura));
        Host.Step(0.02f);
        Vector3 p = target.transform.position, e = target.transform.eulerAngles;
        Assert.True(Vector3.Distance(orbit.transform.position, p + Quaternion.Euler(0, e.y, 0) * new Vector3(0, -31, -30)) < 0.5f);
        // After 10.1 s the distance is 200 and the shot index is 1. Another 10.1 s gives distance
        // 147 with camaraY -27.7, and 5.1 s more brings the shot index back to 0.
        Host.Run(10.1f);
        Assert.Equal((200.0, 1.0), (orbit.distance2, menu.animacionDeCamara));
        Host.Run(10.1f);
        Assert.Equal((147.0, -27.7f), (orbit.distance2, (float)orbit.camaraY));
        Host.Run(5.1f);
        Assert.Equal(0.0, menu.animacionDeCamara);
        // The test expects a distance of 1000 to come back as 500 after one frame.
        orbit.distance2 = 1000;
        Host.Step(0.02f);
        Assert.Equal(500.0, orbit.distance2);
    }

    [Fact]
    public void D8_IntroCameraMovesToItsPointAndTheAimRigFollowsATargetAhead()
    {
        var intro = Make("intro").AddComponent<camaraIntro>();
        intro.camara = new GameObject("cam").transform;
        intro.posiciones = new[] { new GameObject("p0").transform, new GameObject("p1").transform };
        intro.posiciones[1].position = new Vector3(0, 0, 10);
        intro.gameObject.SetActive(true);
        // Both values arrive by SendMessage. At speed 5 toward p1 at z=10, the camera is at z=5
        // after one second.
        intro.SendMessage("cambiarID", 1);
        intro.SendMessage("cambiarVelocidad", 5);
        Host.Run(1f);
        Assert.Equal(5, intro.camara.position.z, 2);

        var rig = Make("rig");
        var aim = rig.AddComponent<animacionTest>();
        aim.vista = Make("vista", rig).transform;
        aim.rotacion = Make("rotacion", rig).transform;
        aim.correccion = new GameObject("correccion").transform;
        // correccion is turned 45° about y. The target at (10, 5, 10) also has a bearing of 45°
        // from the origin (atan2(10, 10)). The test expects vista at yaw 45 with no pitch, and
        // rotacion at yaw 45.
        aim.correccion.rotation = Quaternion.Euler(0, 45, 0);
        aim.objetivo = new GameObject("objetivo").transform;
        aim.objetivo.position = new Vector3(10, 5, 10);
        rig.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(45, aim.vista.eulerAngles.y, 1);
        Assert.Equal(0, aim.vista.eulerAngles.x, 1);
        Assert.Equal(45, aim.rotacion.eulerAngles.y, 1);
        // rotacion is reset and the target is moved behind to z=-10. The test expects rotacion to
        // stay at yaw 0, so a target behind is not followed.
        aim.rotacion.rotation = Quaternion.identity;
        aim.objetivo.position = new Vector3(0, 0, -10);
        Host.Step(0.02f);
        Assert.Equal(0, aim.rotacion.eulerAngles.y, 1);
    }
}

public class EffectTests : GameTest
{
    [Fact]
    public void D9_EffectsBankSpawnsTimedEffectsAndRateLimitsARepeatedSound()
    {
        // blood1 with true is parented to host, teleport with false has no parent, and nulo spawns
        // nothing, which leaves two clones.
        EfectosEspeciales fx = Effects();
        var host = new GameObject("host").transform;
        fx.crearEfecto(Vector3.one, host, 1, true, efectoXF.blood1);
        fx.crearEfecto(Vector3.one, host, 1, false, efectoXF.teleport);
        fx.crearEfecto(Vector3.one, host, 1, true, efectoXF.nulo);
        Assert.Equal(host, GameObject.Find("efecto5(Clone)").transform.parent);
        Assert.Null(GameObject.Find("efecto10(Clone)").transform.parent);
        Assert.Equal(2, Host.SceneObjects.Count(g => g.name.StartsWith("efecto") && g.name.EndsWith("(Clone)")));
        // The second hit, right after the first, is held back and nulo plays nothing. That leaves
        // two one-shot sounds: one hit and one corte.
        fx.crearSonido(efectoSoud.hit, Vector3.zero);
        fx.crearSonido(efectoSoud.hit, Vector3.zero);
        fx.crearSonido(efectoSoud.corte, Vector3.zero);
        fx.crearSonido(efectoSoud.nulo, Vector3.zero);
        Assert.Equal(2, Host.Count("One shot audio"));
        Host.Run(1.05f);
        Assert.Equal(0, Host.SceneObjects.Count(g => g.name.StartsWith("efecto") && g.name.EndsWith("(Clone)")));
        // The projectile takes layer 11 from its argument and is gone within 0.55 s.
        fx.crearProyectil(Blank("bala"), Quaternion.identity, Vector3.zero, host, 5, 11, efectoXF.balaExplo);
        Assert.Equal(11, GameObject.Find("bala(Clone)").layer);
        Host.Run(0.55f);
        Assert.Equal(0, Host.Count("bala(Clone)"));

        var sound = Make("sonido");
        // An audio component set to explosion plays on the first frame, and the clip expected for
        // explosion is named 'sonido4'.
        sound.AddComponent<audio>().sonido = efectoSoud.explosion;
        sound.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal("sonido4", GameObject.Find("One shot audio").audio.clip.name);
    }

    [Fact]
    public void D9_TimedEffectsStartStopGrowMoveAndDestroyThemselves()
    {
        var particles = Make("particles");
        var ps = Make("ps", particles).AddComponent<ParticleSystem>();
        // PlayParticles waits delay seconds before starting the child particle system, which is
        // checked as playing at 1.1 s.
        particles.AddComponent<PlayParticles>().delay = 1;
        var emitter = Make("emitter");
        var eps = emitter.AddComponent<ParticleSystem>();
        emitter.AddComponent<particulaEncenrTime>();
        var grow = Make("grow");
        grow.AddComponent<escalarObject>().crecer = true;
        var wide = Make("wide");
        wide.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 10, 10);
        var w = wide.AddComponent<escalarObject>();
        // wide keeps growing its GUITexture inset and is not destroyed. The width 32 at 1.1 s
        // matches 10 + 20 × 1.1 at velocidad 20. grow, which keeps autodestruir, is gone by then.
        w.objeto2D = true; w.autodestruir = false; w.velocidad = 20;
        var timed = Make("timed");
        // With timeOut 0.5 and detachChildren, the object is gone by 1.1 s while its child
        // survives with no parent.
        timed.AddComponent<TimedObjectDestructor>().timeOut = 0.5f;
        timed.GetComponent<TimedObjectDestructor>().detachChildren = true;
        var child = Make("child", timed);
        var ship = Make("nave");
        var nave = ship.AddComponent<naveTransladar>();
        // The ship waits esperarStart 0.5 s, then moves at 4 per second. It is still at x=0 at 0.4
        // s, and by 1.1 s it is at about 4 × 0.6 = 2.4 (range 2 to 2.6). destruirTime 2 has
        // removed it by 2.1 s.
        nave.esperarStart = 0.5f; nave.velocidad = 4; nave.destruirTime = 2;
        nave.posicion2 = new GameObject("goal").transform;
        nave.posicion2.position = new Vector3(100, 0, 0);
        foreach (GameObject g in new[] { particles, emitter, grow, wide, timed, ship }) g.SetActive(true);
        Assert.False(eps.enableEmission);
        // encender(0.5) turns emission on at once. It is still on at 0.4 s but off by 1.1 s.
        emitter.SendMessage("encender", 0.5f);
        Assert.True(eps.enableEmission);

        Host.Run(0.4f);
        Assert.True(eps.enableEmission);
        Assert.Equal(1.2f, grow.transform.localScale.x, 1);
        Assert.Equal(0, ship.transform.position.x);
        Host.Run(0.7f);
        Assert.False(eps.enableEmission);
        Assert.True(timed == null && child != null && child.transform.parent == null);
        Assert.True(grow == null);
        Assert.Equal(32, wide.guiTexture.pixelInset.width, 0);
        Assert.True(ps.isPlaying);
        Assert.InRange(ship.transform.position.x, 2, 2.6f);
        Host.Run(1f);
        Assert.True(ship == null);
    }

    [Fact]
    public void D9_PathsLoopAndBatsFadeInMoveAndFadeOut()
    {
        var flyer = Make("flyer");
        var path = flyer.AddComponent<trayectorialoop>();
        path.rutas = new[] { new Vector3(0, 0, 20), new Vector3(20, 0, 20) }.Select(p => { var t = new GameObject("r").transform; t.position = p; return t; }).ToArray();
        path.velocidad = 20;
        path.times = 0.5f;
        flyer.SetActive(true);
        // At velocidad 20 the flyer is at z=6 after 0.3 s (20 × 0.3), heading for the first route
        // point.
        Host.Run(0.3f);
        Assert.True(flyer.transform.position == new Vector3(0, 0, 6));
        float farthest = 0;
        // Over 100 more frames it reaches x=20 at the second point, then loops away and ends below
        // 19.
        for (int i = 0; i < 100; i++) { Host.Step(0.02f); farthest = System.Math.Max(farthest, flyer.transform.position.x); }
        Assert.Equal(20, farthest, 2);
        Assert.True(flyer.transform.position.x < 19);

        var bat = Make("bat");
        bat.AddComponent<exSprite>();
        bat.AddComponent<exSpriteAnimation>();
        var mover = bat.AddComponent<moverpos>();
        mover.velocidad = new Vector3(-2, 0, 0);
        bat.transform.localPosition = new Vector3(10, 0, 0);
        // On activation the test expects the murcielagoAni animation playing and a fully
        // transparent sprite. The bat then fades in to between 0.75 and 0.85 alpha within a second
        // while moving left, and after posFinal(5) it is removed within the next 6 s.
        bat.SetActive(true);
        Assert.Equal("murcielagoAni", bat.GetComponent<exSpriteAnimation>().playing);
        Assert.Equal(0, bat.GetComponent<exSprite>().color.a);
        mover.posFinal(5);
        Host.Run(1f);
        Assert.InRange(bat.GetComponent<exSprite>().color.a, 0.75f, 0.85f);
        Assert.True(bat.transform.localPosition.x < 10);
        Host.Run(6f);
        Assert.True(bat == null);
    }

    [Fact]
    public void D9_TexturesSpritesAndMusicChangeOverTime()
    {
        var scroll = Make("scroll");
        WithRenderer(scroll);
        var shift = scroll.AddComponent<ShiftTexture>();
        shift.direction = ScrollDirection.LeftToRightAndDownToUp;
        shift.damping = 2;
        var pulse = Make("pulse");
        pulse.AddComponent<GUITexture>();
        var ping = pulse.AddComponent<colorPingPong>();
        // The colour moves from black to white, so red is about 0.5 after 0.5 s; activar(false)
        // makes it fully transparent after one frame.
        ping.colorStart = Color.black; ping.colorEnd = Color.white;
        var fade = Make("fade");
        fade.AddComponent<exSprite>();
        var prender = fade.AddComponent<prenderX2D>();
        prender.empezarTime = 1; prender.apgando = true;
        var text = Label("texto");
        text.text = "old";
        var dyn = text.gameObject.AddComponent<Ex2D_Dinamico>();
        dyn.degradado = true;
        var music = Make("musica").AddComponent<musica>();
        music.posicion = music.transform;
        music.musicas = new[] { new AudioClip { name = "m0", length = 60 }, new AudioClip { name = "m1", length = 60 } };
        music.noDestruir = true;
        foreach (GameObject g in new[] { scroll, pulse, fade, music.gameObject }) g.SetActive(true);

        Host.Step(0.02f);
        Assert.Equal("m0", GameObject.Find("One shot audio").audio.clip.name);
        // With degradado, colocarTexto keeps 'old' at 0.5 s and shows 'new' by 2 s. The top colour
        // is back above 0.9 alpha four seconds later.
        text.SendMessage("colocarTexto", "new");
        Host.Run(0.48f);
        Assert.True(scroll.renderer.material.mainTextureOffset == new Vector2(-1, -1));
        Assert.Equal(0.5f, pulse.guiTexture.color.r, 1);
        ping.activar(false);
        Host.Step(0.02f);
        Assert.Equal(0f, pulse.guiTexture.color.a);
        Assert.Equal("old", text.text);
        Host.Run(1.5f);
        Assert.Equal("new", text.text);
        Assert.InRange(fade.GetComponent<exSprite>().color.a, 0.2f, 0.35f);
        Host.Run(4f);
        Assert.InRange(fade.GetComponent<exSprite>().color.a, 0.65f, 0.85f);
        Assert.True(text.topColor.a > 0.9f);

        // After switching to track 1, destroying the musica object and loading a level leaves
        // exactly one one-shot audio, playing m1.
        music.SendMessage("colocarMusica", 1);
        Host.Run(1.1f);
        Object.Destroy(music.gameObject);
        Application.LoadLevel("next");
        Host.Step(0.02f);
        Assert.Equal("m1", GameObject.Find("One shot audio").audio.clip.name);
        Assert.Equal(1, Host.Count("One shot audio"));
    }

    [Fact]
    public void D9_EachRandomRockGetsItsOwnTextureAndScaleAndTheBaseMaterialStaysUnchanged()
    {
        var rocks = Make("rocas");
        var random = rocks.AddComponent<texturesRandom>();
        random.texturas = Enumerable.Range(0, 8).Select(i => (Texture)new Texture2D(1, 1) { name = "t" + i }).ToArray();
        random.material = new Material();
        random.actualizar = true;
        // Each of the three children starts at scale 1.8. The test expects a random scale between
        // 1 and 1.5 and a texture taken from the eight given.
        for (int i = 0; i < 3; i++) WithRenderer(Make("roca" + i, rocks)).transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        rocks.SetActive(true);
        Host.Step(0.02f);
        Renderer[] renderers = rocks.GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>().ToArray();
        Assert.All(renderers, r =>
        {
            Assert.Contains(r.material.mainTexture, random.texturas);
            Assert.InRange(r.transform.localScale.x, 1, 1.5f);
        });
        Assert.False(random.actualizar);
        // There are three distinct materials, none of them the shared one, and the shared
        // material's texture is still null, so each rock gets its own copy. actualizar is cleared
        // after the single pass.
        Assert.Equal(3, renderers.Select(r => r.material).Distinct().Count());
        Assert.DoesNotContain(random.material, renderers.Select(r => r.material));
        Assert.Null(random.material.mainTexture);
    }

    [Fact]
    public void D9_DropHidesTheBannerAndLetsItsObjectFall()
    {
        Host.Platform = RuntimePlatform.Android;
        var root = Make("bo");
        var drop = root.AddComponent<bo>();
        drop.objeto = Make("carga", root);
        drop.objeto.transform.position = new Vector3(0, 10, 0);
        drop.objeto.AddComponent<Rigidbody>().useGravity = false;
        root.SetActive(true);
        // On Android the drop closes the banner on its first frame.
        Host.Step(0.02f);
        Assert.Equal(new[] { "Adunion.CloseBanner" }, Host.AdCalls);
        // Within 1.1 s of soltarObjeto the load is unparented and has gravity turned on. It then
        // falls below y=10 during the next half second.
        root.SendMessage("soltarObjeto");
        Host.Run(1.1f);
        Assert.Null(drop.objeto.transform.parent);
        Assert.True(drop.objeto.rigidbody.useGravity);
        Host.Run(0.5f);
        Assert.True(drop.objeto.transform.position.y < 10);
    }
}
