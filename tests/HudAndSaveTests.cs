/*
 * Exercises the in-game HUD and the save layer. This covers portraits, life bars, resource
 * counters, status and name labels, GUI scaling, arrows, hero selection swipes, upgrades, paid and
 * timed restores, mercenary contracts and sheets, the areaPropiedades save and stat tables, and
 * summons. Scenes are wired with the GameTest helpers and the statically imported Blank, Area and
 * Alive, then run with Host.Step or Host.Run. Results are read from component fields, PlayerPrefs
 * keys and Recorder messages. Saved keys begin with the slot number, so slot 1 saves never appear
 * under keys beginning with 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class PortraitAndBarTests : GameTest
{
    [Fact]
    public void E1_PortraitsFollowThePartyShowTheSelectedHeroAndClicksSelect()
    {
        MainCamera();
        // Slot 0 holds hero 2 and slot 1 hero 1; the portraits pick their textures by those
        // heroes.
        areaPropiedades.posicionActual = new[] { 2, 1, 0 };
        areaPropiedades.bloqueos = new[] { 1, 1, 0, 1 };
        var hud = Make("hud");
        var p = hud.AddComponent<portaretratos>();
        p.retratosL = Enumerable.Range(0, 5).Select(i => (Texture)new Texture2D(1, 1) { name = "r" + i }).ToArray();
        p.retratosR = Enumerable.Range(0, 5).Select(i => (Texture)new Texture2D(1, 1) { name = "R" + i }).ToArray();
        // Pic puts a GUITexture at the given viewport x with a 40-pixel square inset centred on
        // that point.
        GameObject Pic(string name, float x) { var g = Make(name, hud); g.transform.position = new Vector3(x, 0.5f, 0); g.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40); return g; }
        p.retratoL = Pic("retratoL", 0.1f); p.portaretratoL = Pic("portaL", 0.1f);
        p.retratoR = Pic("retratoR", 0.3f); p.portaretratoR = Pic("portaR", 0.3f);
        p.textos = new[] { Make("t0", hud).AddComponent<GUIText>(), Make("t1", hud).AddComponent<GUIText>() };
        p.textosSombra = new[] { Make("s0", hud).AddComponent<GUIText>(), Make("s1", hud).AddComponent<GUIText>() };
        p.sonidoNormal = Blank("normal"); p.sonidoLargo = Blank("largo");
        p.marcadorL = Make("mL", hud); p.marcadorL.AddComponent<colorPingPong>(); p.marcadorL.AddComponent<GUITexture>();
        p.marcadorR = Make("mR", hud); p.marcadorR.AddComponent<colorPingPong>(); p.marcadorR.AddComponent<GUITexture>();
        p.selectorScreen = false;
        inteligeniaNPC.playerTotal = 2;
        hud.SetActive(true);
        // After one step the left portrait shows r2 and the right R1, the selected slot 0 at alpha
        // 0.5 and the other at 0.25. The labels read Player and Co-op, and the right marker is not
        // pulsing.
        Host.Step(0.02f);
        Assert.Equal(("r2", "R1"), (p.retratoL.guiTexture.texture.name, p.retratoR.guiTexture.texture.name));
        Assert.Equal((0.5f, 0.25f), (p.retratoL.guiTexture.color.a, p.retratoR.guiTexture.color.a));
        Assert.Equal(("Player", "Co-op"), (p.textos[0].text, p.textos[1].text));
        Assert.False(p.marcadorR.GetComponent<colorPingPong>().activo);

        // Hero 2 in slot 0 is now dead and hero 1 in slot 1 alive. The press at (240,240) over the
        // right portrait sets selector to 1, swaps the alphas, makes the right label Player and
        // plays sonidoLargo once.
        areaPropiedades.vidaPersonajes = new[] { 0, 150, 0, 0 };
        Host.MousePosition = new Vector3(240, 240, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.Release(KeyCode.Mouse0);
        Assert.Equal(1, areaPropiedades.selector);
        Host.Step(0.02f);
        Assert.Equal((0.25f, 0.5f), (p.retratoL.guiTexture.color.a, p.retratoR.guiTexture.color.a));
        Assert.Equal("Player", p.textos[1].text);
        Assert.Equal(1, Host.Count("largo(Clone)"));
        // A press over the left portrait leaves selector at 1, that slot's hero being at life 0.
        Host.MousePosition = new Vector3(80, 240, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Assert.Equal(1, areaPropiedades.selector);
        // With hero 2 in slot 1 the right portrait shows r4; with one player it is hidden.
        areaPropiedades.posicionActual[1] = 2;
        Host.Step(0.02f);
        Assert.Equal("r4", p.retratoR.guiTexture.texture.name);
        inteligeniaNPC.playerTotal = 1;
        Host.Step(0.02f);
        Assert.False(p.retratoR.activeSelf);
    }

    [Fact]
    public void E1_SpritePortraitsShowPrimaryAndSecondaryHeroesWithFourForEmpty()
    {
        // Both slots hold hero 1. After one step both sprites show marcoSegundario, and the
        // primary turns to Desgal, atlas index 1, only after about a second.
        areaPropiedades.posicionActual = new[] { 1, 1, 0 };
        var root = Make("retratos");
        root.AddComponent<portaretratoEx2D>();
        exSprite Portrait(string name, bool primary)
        {
            var g = Make(name, root);
            var s = g.AddComponent<exSprite>();
            s.atlas = new exAtlas { spriteNames = new[] { "soldado", "Desgal", "Cendala", "robot", "marcoSegundario" } };
            g.AddComponent<cambiarImagenes>().primario = primary;
            return s;
        }
        exSprite first = Portrait("primario", true), second = Portrait("segundario", false);
        root.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(("marcoSegundario", "marcoSegundario"), (first.spriteName, second.spriteName));
        Host.Run(1.05f);
        Assert.Equal(("Desgal", "marcoSegundario"), (first.spriteName, second.spriteName));
        // With selector 1 and heroes 0 and 2, the primary shows the selected slot's hero (Cendala,
        // index 2) and the secondary the other slot's (soldado, index 0).
        areaPropiedades.posicionActual = new[] { 0, 2, 0 };
        areaPropiedades.selector = 1;
        int selector = 1;
        root.SendMessage("actualizarPortaretratos", selector);
        Assert.Equal(("Cendala", "soldado"), (first.spriteName, second.spriteName));
    }

    [Fact]
    public void E2_LifeBarColoursAndWidthFollowThePercentage()
    {
        var bar = Make("bar");
        // Base width 2: PonerVida scales x by the life share of this base.
        bar.transform.localScale = new Vector3(2, 1, 1);
        var tint = Make("tint", bar);
        WithRenderer(tint);
        bar.AddComponent<barraVidaPorcentaje>().material_ = tint;
        bar.AddComponent<barraVida>();
        bar.transform.position = new Vector3(7, 0, 0);
        bar.SetActive(true);
        Color Tint() => tint.renderer.material.GetColor("_TintColor");
        // PonerVida takes (max, current). Full life gives green with a sixth of green's alpha. 45
        // of 120 is 37.5 percent, taken as 37, so the bar turns red and its width is 2 × 37 / 100
        // = 0.74. 41 of 100 gives yellow, and 0 gives width 0.
        bar.SendMessage("PonerVida", new Vector2(100, 100));
        Assert.Equal((Color.green.g, Color.green.a / 6), (Tint().g, Tint().a));
        bar.SendMessage("PonerVida", new Vector2(120, 45));
        Assert.Equal(Color.red.r, Tint().r);
        Assert.Equal(2 * 37 / 100f, bar.transform.localScale.x, 3);
        bar.SendMessage("PonerVida", new Vector2(100, 41));
        Assert.Equal(Color.yellow.g, Tint().g);
        bar.SendMessage("PonerVida", new Vector2(100, 0));
        Assert.Equal(0, bar.transform.localScale.x);
        // One step later barraVida has turned the bar so its forward is -z.
        Host.Step(0.02f);
        Assert.True(Vector3.Angle(bar.transform.forward, new Vector3(0, 0, -1)) < 0.01f);
    }

    [Fact]
    public void E2_CountersStatusNameScalingArrowsAndToggles()
    {
        // Counters read 100 and 7; status reads slot 0's hero 1 at mejoras 2 as level 3 with HP 90
        // of 190.
        areaPropiedades.cristales = 100;
        areaPropiedades.escamas = 7;
        var crystals = Make("cristales");
        crystals.AddComponent<GUIText>();
        crystals.AddComponent<mineralContador>();
        var scales = Make("escamas");
        scales.AddComponent<GUIText>();
        scales.AddComponent<mineralContador>().tipo = tipos.escamas;
        areaPropiedades.posicionActual = new[] { 1, 0, 0 };
        areaPropiedades.mejoras = new[] { 0, 2, 0, 0 };
        areaPropiedades.vidaPersonajes = new[] { 0, 90, 0, 0 };
        exSpriteFont status = Make("estatus").AddComponent<exSpriteFont>();
        status.gameObject.AddComponent<estatus>();
        areaPropiedades.nombre = "Ana";
        exSpriteFont login = Make("login").AddComponent<exSpriteFont>();
        login.gameObject.AddComponent<nombreLogin>();
        // At 1600x960 the GUI is scaled by 2 on both axes. The inset (10,20,100,50) becomes
        // (20,40,200,100), the label offset (40,48) becomes (80,96), and font 20 becomes 39 or 40.
        Host.ScreenWidth = 1600; Host.ScreenHeight = 960;
        var gui = Make("gui");
        gui.AddComponent<GUITexture>().pixelInset = new Rect(10, 20, 100, 50);
        gui.AddComponent<escalarGUI>();
        var label = Make("label");
        label.AddComponent<GUIText>().fontSize = 20;
        label.GetComponent<GUIText>().pixelOffset = new Vector2(40, 48);
        var scaled = label.AddComponent<escalarGUI>();
        scaled.texto = true; scaled.siempreEscalar = true;
        var arrows = Make("flechas");
        var move = arrows.AddComponent<arrowsMove>();
        // Field name arrrows as it stands; each of the two arrows carries a ParticleSystem.
        move.arrrows = new[] { Make("izq", arrows), Make("der", arrows) };
        foreach (GameObject a in move.arrrows) a.AddComponent<ParticleSystem>();
        foreach (GameObject g in new[] { crystals, scales, status.gameObject, login.gameObject, gui, label, arrows }) g.SetActive(true);
        Host.Step(0.02f);

        Assert.Equal(("100", "7"), (crystals.guiText.text, scales.guiText.text));
        Assert.Equal("Level:3\nName: Desgal\nHP: 90-190\nF.Damage: 15-30\nM.Damage: 40-80\nH.1: Electric Rod\nH.2: Fireball\nH.3: Aura of Fire", status.meshText);
        Assert.Equal("wellcome Ana", login.meshText);
        Rect r = gui.guiTexture.pixelInset;
        Assert.Equal((20, 40, 200, 100), ((int)System.Math.Round(r.x), (int)System.Math.Round(r.y), (int)r.width, (int)r.height));
        Assert.Equal((80f, 96f), (label.guiText.pixelOffset.x, label.guiText.pixelOffset.y));
        Assert.InRange(label.guiText.fontSize, 39, 40);
        Assert.True(move.arrrows[0].activeSelf && move.arrrows[1].activeSelf);
        // With hero 3 in slot 0 the right arrow is off and the left moves to x -4.5. With hero 0
        // the left is off, and with hero 3 again the right is off and the status names Guardian.
        areaPropiedades.posicionActual[0] = 3;
        areaPropiedades.vidaPersonajes[1] = 50;
        Host.Step(0.02f);
        Assert.False(move.arrrows[1].activeSelf);
        Assert.Equal(-4.5f, move.arrrows[0].transform.localPosition.x);
        areaPropiedades.posicionActual[0] = 0;
        Host.Step(0.02f);
        Assert.True(!move.arrrows[0].activeSelf && move.arrrows[1].activeSelf);
        areaPropiedades.posicionActual[0] = 3;
        Host.Step(0.02f);
        Assert.True(move.arrrows[0].activeSelf && !move.arrrows[1].activeSelf);
        Assert.Contains("Name: Guardian", status.meshText);
        // With the name cleared, a new login label shows No loged.
        areaPropiedades.nombre = "";
        Make("login2").AddComponent<exSpriteFont>().gameObject.AddComponent<nombreLogin>().gameObject.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal("No loged", GameObject.Find("login2").GetComponent<exSpriteFont>().meshText);

        var text = Make("boton");
        exSpriteFont font = text.AddComponent<exSpriteFont>();
        var toggle = text.AddComponent<activarDesactivar>();
        // Font toggle of mision type: activar leaves topColor alpha at 1. activarMision false sets
        // the top, bottom and shadow alphas to 0.25, and true brings them back to 1.
        toggle.tipo = ex2Dtipo.font;
        toggle.menu = menuTipo.mision;
        text.SetActive(true);
        text.SendMessage("activar", false);
        Assert.Equal(1f, font.topColor.a);
        text.SendMessage("activarMision", false);
        Assert.Equal((0.25f, 0.25f, 0.25f), (font.topColor.a, font.botColor.a, font.shadowColor.a));
        text.SendMessage("activarMision", true);
        Assert.Equal(1f, font.botColor.a);
    }
}

public class SelectionAndUpgradeTests : GameTest
{
    /// <summary>
    /// Swipe presses at fromX, steps, releases at toX and steps again; y defaults to 240.
    /// </summary>
    static void Swipe(float fromX, float toX, float y = 240)
    {
        Host.MousePosition = new Vector3(fromX, y, 0);
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.MousePosition = new Vector3(toX, y, 0);
        Host.Release(KeyCode.Mouse0);
        Host.Step(0.02f);
    }

    [Fact]
    public void E3_SwipesStepThePlatformSaveTheHeroAndLeave()
    {
        // Hero 1 is dead, so model 1 plays muerte while model 0 plays Standbye; the platform
        // starts turned past 0 degrees.
        areaPropiedades.vidaPersonajes = new[] { 200, 0, 150, 0 };
        cambiarPersonaje.comenzar = true;
        var root = Make("selector");
        var pick = root.AddComponent<cambiarPersonaje>();
        pick.sonido = Blank("swish");
        pick.sonidoStart = Blank("start");
        pick.menu = Make("menu", root);
        Recorder menu = pick.menu.AddComponent<Recorder>();
        Recorder[] models = new Recorder[3];
        for (int i = 0; i < 3; i++)
        {
            var plat = Make("plataforma", root);
            var p = plat.AddComponent<plataforma>();
            p.id = i;
            p.modelo = Make("modelo" + i, plat);
            models[i] = p.modelo.AddComponent<Recorder>();
        }
        var turn = Make("giro", root).AddComponent<rotarSelector>();
        turn.rotaciones = new[] { Quaternion.identity, Quaternion.Euler(0, 90, 0), Quaternion.Euler(0, 180, 0) };
        root.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(("cambiaranimacion Standbye", "cambiaranimacion muerte"), (models[0].got[0], models[1].got[0]));
        Assert.True(models[0].transform.parent.eulerAngles.y > 0);

        // A 60-pixel swipe leaves the slot alone. A 100-pixel swipe moves slot 0 to hero 1, saves
        // 1 under 0p0, sends two actualizar to the menu and plays one swish. After 1 s the root
        // sits near x -13.
        Swipe(300, 240);
        Assert.Equal(0, areaPropiedades.posicionActual[0]);
        Swipe(300, 200);
        Assert.Equal(1, areaPropiedades.posicionActual[0]);
        Assert.Equal("1", PlayerPrefs.GetString("0p0"));
        Assert.Equal(new[] { "actualizar", "actualizar" }, menu.got);
        Assert.Equal(1, Host.Count("swish(Clone)"));
        Host.Run(1f);
        Assert.Equal(-13, root.transform.position.x, 0);
        // With selector 1, two rightward swipes put hero 0 in slot 1, and the read of 1p1 with
        // fallback 0 stays 0.
        areaPropiedades.selector = 1;
        Swipe(200, 300);
        Swipe(200, 300);
        Assert.Equal(0, areaPropiedades.posicionActual[1]);
        Assert.Equal("0", PlayerPrefs.GetString("1p1", "0"));

        // After iniciar(true) the swipes turn rotarSelector. Three one way end on 0, and one the
        // other way from 0 gives 2, so the index wraps. 3 s later the y angle is within 5 degrees
        // of rotaciones[2].
        turn.iniciar(true);
        Swipe(100, 300);
        Swipe(100, 300);
        Swipe(100, 300);
        Assert.Equal(0, turn.actual);
        Swipe(300, 100);
        Assert.Equal(2, turn.actual);
        Host.Run(3f);
        Assert.InRange(turn.transform.eulerAngles.y, 175, 180);

        // cargarNivel loads mapa1; a second selector with a single platform goes back to menu on
        // Escape.
        pick.cargarNivel();
        Host.Step(0.02f);
        Assert.Equal("mapa1", Host.LoadedLevel);
        areaPropiedades.posicionActual[1] = 0;
        root = Make("selector");
        root.AddComponent<cambiarPersonaje>();
        var only = Make("plataforma", root).AddComponent<plataforma>();
        only.modelo = Make("modelo", only.gameObject);
        only.modelo.AddComponent<Recorder>();
        root.SetActive(true);
        Key(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.Equal("menu", Host.LoadedLevel);
    }

    [Fact]
    public void E4_UpgradeShowsItsCostsAndASwipeUpBuysTheNextLevel()
    {
        MainCamera();
        // One crystal short of the 300 cost, so the arrow stays hidden while the sheet shows level
        // 1.
        areaPropiedades.cristales = 299; areaPropiedades.escamas = 100; areaPropiedades.marfil = 100;
        var root = Make("mejoras");
        Recorder parent = root.AddComponent<Recorder>();
        var up = Make("lvlUP", root);
        var lvl = up.AddComponent<lvlUP>();
        lvl.id = 1;
        lvl.textLVL = Make("nivel", up);
        lvl.textLVL.AddComponent<exSpriteFont>();
        lvl.textos = Make("costes", up);
        exSpriteFont costs = lvl.textos.AddComponent<exSpriteFont>();
        lvl.flecha = Make("flecha", up);
        lvl.flecha.transform.position = new Vector3(0, 0, 10);
        lvl.flecha.AddComponent<BoxCollider>();
        lvl.flecha.AddComponent<uPAr>().diferenciaMin = 20;
        lvl.mejoras = Make("ficha", root);
        exSpriteFont sheet = lvl.mejoras.AddComponent<exSpriteFont>();
        lvl.mejoras.AddComponent<mejorasDaimions>();
        root.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal("300 Crystals \n100 Scales \n100 Ivory", costs.text);
        Assert.False(lvl.flecha.activeSelf);
        Assert.Equal("Ubilisk lvl 1\nHP = 150\nDMG = 30", sheet.text);
        // At 300 crystals the costs end with the slide-up prompt over a blue shadow.
        areaPropiedades.cristales = 300;
        Host.Step(0.02f);
        Assert.EndsWith("Ready for Upgrade\nSlide Up", costs.text);
        Assert.Equal(Color.blue, costs.shadowColor);

        // Swipes start at the arrow's screen point. 30 pixels down buys nothing; 30 up, past
        // diferenciaMin 20, buys level 1 and spends all of 300, 100 and 100.
        Vector3 arrow = Host.ScreenPoint(lvl.flecha.transform.position);
        Host.MousePosition = arrow;
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.MousePosition = arrow + new Vector3(0, -30, 0);
        Host.Release(KeyCode.Mouse0);
        Host.Step(0.02f);
        Assert.Equal(0, areaPropiedades.mejoras[1]);
        Host.MousePosition = arrow;
        Host.Press(KeyCode.Mouse0);
        Host.Step(0.02f);
        Host.MousePosition = arrow + new Vector3(0, 30, 0);
        Host.Release(KeyCode.Mouse0);
        Host.Step(0.02f);
        Assert.Equal(1, areaPropiedades.mejoras[1]);
        Assert.Equal((0, 0, 0), (areaPropiedades.cristales, areaPropiedades.escamas, areaPropiedades.marfil));
        // The new level is saved under 01mJr and gold 0 under 0gr0, and the parent's Recorder gets
        // lvlupp then actualizar. The sheet reads level 2, and the next cost starts at 600
        // crystals.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("01mJr"), PlayerPrefs.GetInt("0gr0", -1)));
        Assert.Equal(new[] { "lvlupp", "actualizar" }, parent.got);
        Assert.Equal("Ubilisk lvl 2\nHP = 180\nDMG = 40", sheet.text);
        Assert.StartsWith("600 Crystals", costs.text);

        // From level 3, even with ample resources, subirLVL hides the upgrade object.
        areaPropiedades.mejoras[1] = 3;
        areaPropiedades.cristales = 4000; areaPropiedades.escamas = 400; areaPropiedades.marfil = 400;
        lvl.subirLVL();
        Assert.False(up.activeSelf);
    }
}

public class RestoreAndMercenaryTests : GameTest
{
    /// <summary>
    /// Builds a restablecer with id 1 under a Recorder root, with its button, timer, lvlUP, dialogo
    /// and a revivir clip, then runs one step.
    /// </summary>
    restablecer Restore(out Recorder parent)
    {
        MainCamera();
        var root = Make("heroe");
        parent = root.AddComponent<Recorder>();
        var slot = Make("restablecer", root);
        var r = slot.AddComponent<restablecer>();
        r.id = 1;
        r.botonG = Make("boton", slot);
        r.botonG.AddComponent<exSpriteFont>();
        r.timerG = Make("timer", slot);
        r.lvlUP = Make("lvlUP", slot);
        r.dialogo = Make("dialogo", slot);
        r.revivirAnim = Make("anim", slot);
        Clip(r.revivirAnim.AddComponent<Animation>(), "revivir");
        r.curarSound = new AudioClip { name = "curar", length = 2 };
        r.fayoSound = new AudioClip { name = "fallo", length = 2 };
        root.SetActive(true);
        Host.Step(0.02f);
        return r;
    }

    [Fact]
    public void E5_PaidRestoreRevivesTheHeroAndMovesMissionOneOnOrFailsWhenShort()
    {
        // Mission 1 with 50 crystals against the 100 shown: the press plays fallo through a
        // one-shot audio object and hero 1 stays at 0.
        areaPropiedades.mision = 1;
        areaPropiedades.cristales = 50;
        restablecer r = Restore(out Recorder parent);
        Assert.Equal("Restore:\n100 Crystals", r.botonG.GetComponent<exSpriteFont>().meshText);
        Assert.True(r.timerG.activeSelf && !r.lvlUP.activeSelf && !r.dialogo.activeSelf);
        var button = r.botonG.AddComponent<OnMouseEvents>();
        r.SendMessage("OnButton", button);
        Assert.Equal("fallo", GameObject.Find("One shot audio").audio.clip.name);
        Host.Run(0.4f);
        Assert.Equal(0, areaPropiedades.vidaPersonajes[1]);

        // With 150 crystals, 100 are spent, revivir plays and lvlUP replaces the button and timer.
        // 0.4 s later hero 1 is at 150, saved under 0hpP1 with 50 under 0gr0. The mission moves to
        // 2, and the parent gets actualizar and verdialogo 9-10.
        areaPropiedades.cristales = 150;
        r.SendMessage("OnButton", button);
        Assert.Equal(50, areaPropiedades.cristales);
        Assert.True(r.revivirAnim.animation.IsPlaying("revivir"));
        Assert.True(r.lvlUP.activeSelf && !r.botonG.activeSelf && !r.timerG.activeSelf);
        Host.Run(0.4f);
        Assert.Equal((150, 150, 50), (areaPropiedades.vidaPersonajes[1], PlayerPrefs.GetInt("0hpP1"), PlayerPrefs.GetInt("0gr0")));
        Assert.Equal(2, areaPropiedades.mision);
        Assert.Equal(new[] { "actualizar", "verdialogo 9-10" }, parent.got);
    }

    [Fact]
    public void E5_AutomaticRestoreCountsDownTheHourAndRevivesOnANewDay()
    {
        // A death stamped now gives 59 or 60 minutes to wait after two steps, with the hero still
        // at 0.
        var now = System.DateTime.Now;
        PlayerPrefs.SetInt("0muertePlH1", now.Hour);
        PlayerPrefs.SetInt("0muertePlMin1", now.Minute);
        PlayerPrefs.SetInt("0muertePlD1", now.DayOfYear);
        restablecer r = Restore(out _);
        var timer = r.timerG.AddComponent<exSpriteFont>();
        r.timerG.AddComponent<restablecimientoAuto>().id = 1;
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Matches("^(59|60) minutes \n to automatic restore$", timer.meshText);
        Assert.Equal(0, areaPropiedades.vidaPersonajes[1]);

        Host.Reset();
        // A death stamped on the previous day revives the hero to 150 within 0.5 s.
        PlayerPrefs.SetInt("0muertePlD1", now.DayOfYear - 1);
        r = Restore(out _);
        r.timerG.AddComponent<exSpriteFont>();
        r.timerG.AddComponent<restablecimientoAuto>().id = 1;
        Host.Run(0.5f);
        Assert.Equal(150, areaPropiedades.vidaPersonajes[1]);

        Host.Reset();
        areaPropiedades.vidaPersonajes[1] = 0;
        // A death stamped one hour back and two minutes on is 58 minutes old, so 1 or 2 minutes
        // remain and the hero stays at 0.
        PlayerPrefs.SetInt("0muertePlH1", now.Hour - 1);
        PlayerPrefs.SetInt("0muertePlMin1", now.Minute + 2);
        PlayerPrefs.SetInt("0muertePlD1", now.DayOfYear);
        r = Restore(out _);
        timer = r.timerG.AddComponent<exSpriteFont>();
        r.timerG.AddComponent<restablecimientoAuto>().id = 1;
        Host.Run(0.5f);
        Assert.Matches("^(1|2) minutes", timer.meshText);
        Assert.Equal(0, areaPropiedades.vidaPersonajes[1]);
    }

    /// <summary>
    /// Req builds a requerimientos with the given id, mission and rental flag, switches it on and
    /// sends colocarDatos.
    /// </summary>
    static GameObject Req(int id, int mision, bool rentable, out exSpriteFont text, out GameObject restore)
    {
        var go = Make("req" + id);
        text = go.AddComponent<exSpriteFont>();
        var r = go.AddComponent<requerimientos>();
        r.id = id; r.mision = mision; r.reentable = rentable;
        r.restablecer = restore = new GameObject("restore" + id);
        go.SetActive(true);
        go.SendMessage("colocarDatos");
        return go;
    }

    [Fact]
    public void E6_RequirementsAndRentalDaysUnlockMercenariesWhileTheContractLasts()
    {
        areaPropiedades.mision = 2;
        // At mission 2, a requirement of mission 2 shows Complete mision 3 and keeps its restore
        // object off. A requirement of 1 hides itself, shows its restore object and unlocks hero
        // 1.
        Req(1, 2, false, out exSpriteFont locked, out GameObject lockedRestore);
        Assert.Equal("Requirements: \n Complete mision 3", locked.meshText);
        Assert.False(lockedRestore.activeSelf);
        GameObject open = Req(1, 1, false, out _, out GameObject openRestore);
        Assert.True(!open.activeSelf && openRestore.activeSelf && areaPropiedades.bloqueos[1] == 1);

        // A rental with no days asks for renewal and leaves hero 2 locked. Rentals of 3 then 4
        // days add up to 7, which unlocks the hero under a blue-shadowed contract text.
        Req(2, 0, true, out exSpriteFont expired, out _);
        Assert.Equal(("You must renew the contract in the store", 0), (expired.text, areaPropiedades.bloqueos[2]));
        areaPropiedades.grabarDatosRentaMerc(2, 3);
        areaPropiedades.grabarDatosRentaMerc(2, 4);
        Assert.Equal(7, areaPropiedades.cargarDatosDiasRenta(2));
        GameObject rented = Req(2, 0, true, out exSpriteFont contract, out GameObject rentedRestore);
        Assert.Equal(("Contract: \n 7 days \n 0 hours", 1), (contract.text, areaPropiedades.bloqueos[2]));
        Assert.Equal(Color.blue, contract.shadowColor);
        // A stored year in the past gives 0 days, and a new rental then counts from today, giving
        // 2.
        PlayerPrefs.SetInt("02MercY", System.DateTime.Now.Year - 1);
        Assert.Equal(0, areaPropiedades.cargarDatosDiasRenta(2));
        PlayerPrefs.SetInt("02MercD", 360);
        areaPropiedades.grabarDatosRentaMerc(2, 2);
        Assert.Equal(2, areaPropiedades.cargarDatosDiasRenta(2));
        // 400 - today days from today end on day 400, which is day 35 of next year; 5 more move it
        // to day 40 of that year.
        areaPropiedades.grabarDatosRentaMerc(3, 400 - System.DateTime.Now.DayOfYear);
        Assert.Equal((System.DateTime.Now.Year + 1, 35), (PlayerPrefs.GetInt("03MercY"), PlayerPrefs.GetInt("03MercD")));
        areaPropiedades.grabarDatosRentaMerc(3, 5);
        Assert.Equal((System.DateTime.Now.Year + 1, 40), (PlayerPrefs.GetInt("03MercY"), PlayerPrefs.GetInt("03MercD")));
    }

    [Fact]
    public void E6_AContractEndingNextYearCountsItsDaysAndKeepsTheHeroUnlocked()
    {
        areaPropiedades.mision = 2;
        areaPropiedades.bloqueos[2] = 0;
        var now = System.DateTime.Now;
        PlayerPrefs.SetInt("02MercY", now.Year + 1);
        PlayerPrefs.SetInt("02MercD", 21);
        PlayerPrefs.SetInt("02MercH", now.Hour);
        // A contract ending on day 21 of next year at this hour gives due = 365 + 21 - today, for
        // example 86 on day 300, and hero 2 is unlocked.
        int due = 365 + 21 - now.DayOfYear;
        Assert.Equal(due, areaPropiedades.cargarDatosDiasRenta(2));
        Req(2, 0, true, out exSpriteFont contract, out _);
        Assert.Equal(("Contract: \n " + due + " days \n 0 hours", 1), (contract.text, areaPropiedades.bloqueos[2]));
    }

    [Fact]
    public void E6_MercenarySheetSidePanelAndStoreTexts()
    {
        var card = Make("card");
        var sheet = card.AddComponent<MercenarySheetControl>();
        sheet.frontMask = Make("mask", card);
        sheet.timeLabel = Label("dias", card);
        Label("Name", card);
        // Choice makes a child button named and id'd by its argument, with a Price label under it.
        OnMouseEvents Choice(string id) { var c = Make(id, card); var b = c.AddComponent<OnMouseEvents>(); b.id = id; Label("Price", c); return b; }
        OnMouseEvents day = Choice("day"), week = Choice("Week");
        card.SetActive(true);
        // While unavailable, the front mask shows and a click does not set OnMouseEvents.pushed;
        // once available, it does.
        sheet.SetAvailability(false);
        Assert.True(sheet.frontMask.activeSelf);
        day.OnMouseUpAsButton();
        Assert.False(OnMouseEvents.pushed);
        sheet.SetAvailability(true);
        day.OnMouseUpAsButton();
        Assert.True(OnMouseEvents.pushed);
        sheet.SetDaysLeft(5);
        Assert.Equal("5", sheet.timeLabel.meshText);
        sheet.SetName("Irk");
        Assert.Equal("Irk", card.transform.Find("Name").GetComponent<exSpriteFont>().text);
        // SetChoice with WEEK reaches the child named Week, sets its price and replaces its id; a
        // name with no child logs that it was not found.
        sheet.SetChoice("WEEK", 300, "week2");
        Assert.Equal(("300", "week2"), (week.transform.Find("Price").GetComponent<exSpriteFont>().text, week.id));
        sheet.SetChoice("month", 9);
        Assert.True(Logged("Choice named 'month' not found."));

        var panel = Make("panel");
        var side = panel.AddComponent<SidePanelControl>();
        side.arrows = Make("arrows", panel).transform;
        // Objects offset along x start pulled to x 0; the Panel button slides them back to 5 and 7
        // within 1 s, with the arrows at scale x 1.
        side.objects = new[] { new Vector3(5, 0, 0), new Vector3(0, 3, 0), new Vector3(7, 0, 0) }.Select((p, i) =>
        { var o = Make("o" + i, panel); o.transform.localPosition = p; return o.transform; }).ToArray();
        panel.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal((0f, 0f), (side.objects[0].localPosition.x, side.objects[2].localPosition.x));
        var toggle = Make("panelButton", panel).AddComponent<OnMouseEvents>();
        toggle.id = "Panel";
        panel.SendMessage("OnButton", toggle);
        Host.Run(1f);
        Assert.Equal((5f, 7f), (side.objects[0].localPosition.x, side.objects[2].localPosition.x));
        Assert.Equal(1, side.arrows.localScale.x);

        // Spanish sets the store labels, checked on the second and fifth.
        LanguageControl.SetLanguage(SystemLanguage.Spanish);
        var store = Make("store").AddComponent<StoreLanguage>();
        exSpriteFont[] texts = Enumerable.Range(0, 5).Select(i => Label("text" + i, store.gameObject)).ToArray();
        (store.text1, store.text2, store.text3, store.text4, store.text5) = (texts[0], texts[1], texts[2], texts[3], texts[4]);
        store.gameObject.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal(("UN DIA", "ALQUILA UN\nMERCENARIO"), (texts[1].meshText, texts[4].meshText));
    }
}

public class SaveAndSummonTests : GameTest
{
    [Fact]
    public void E7_EverySaveLoadsBackUnderItsSlotAndStatTablesFollowUpgrades()
    {
        // A culture with comma decimals shows the saves read back under it; the default load gives
        // lives 200,0,150,0 and locks 1,1,0,1.
        var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
        System.Globalization.CultureInfo.CurrentCulture = comma;
        areaPropiedades.cargarDatosPlayer();
        Assert.Equal(new[] { 200, 0, 150, 0 }, areaPropiedades.vidaPersonajes);
        Assert.Equal(new[] { 1, 1, 0, 1 }, areaPropiedades.bloqueos);

        // Everything is saved under slot 1, memory is cleared, and cargarDatosPlayer reads it
        // back. 1mortTal feeds muertesTotal, and no key beginning with 0 is written.
        areaPropiedades.slot = 1;
        areaPropiedades.grabarMision(7);
        (areaPropiedades.cristales, areaPropiedades.marfil, areaPropiedades.escamas, areaPropiedades.oro) = (10, 20, 30, 40);
        areaPropiedades.grabarminerales(false);
        areaPropiedades.vidaPersonajes = new[] { 1, 2, 3, 4 };
        areaPropiedades.grabarVidaPlayer();
        areaPropiedades.mejoras[2] = 3;
        areaPropiedades.grabarMejoras(2);
        areaPropiedades.guardarData("p0", "2");
        areaPropiedades.guardarData("p1", "3");
        PlayerPrefs.SetInt("1mortTal", 55);
        areaPropiedades.grabarPosPlayer(4, new Vector3(-147.5f, 0.25f, 186));
        (areaPropiedades.cristales, areaPropiedades.marfil, areaPropiedades.escamas, areaPropiedades.oro) = (0, 0, 0, 0);
        areaPropiedades.vidaPersonajes = new int[4];
        areaPropiedades.mejoras = new int[4];
        areaPropiedades.cargarDatosPlayer();
        Assert.Equal(7, areaPropiedades.pedirMisionActual());
        Assert.Equal((10, 20, 30, 40, 55), (areaPropiedades.cristales, areaPropiedades.marfil, areaPropiedades.escamas, areaPropiedades.oro, areaPropiedades.muertesTotal));
        Assert.Equal(new[] { 1, 2, 3, 4 }, areaPropiedades.vidaPersonajes);
        Assert.Equal(3, areaPropiedades.mejoras[2]);
        Assert.Equal(new[] { 2, 3 }, areaPropiedades.posicionActual.Take(2));
        Assert.True(areaPropiedades.cargarPosPlayer(4) == new Vector3(-147.5f, 0.25f, 186));
        // A position never saved, 9, returns a fixed default.
        Assert.True(areaPropiedades.cargarPosPlayer(9) == new Vector3(-147.3212f, -0.05245178f, 186.0896f));
        Assert.False(PlayerPrefs.HasKey("0Cmis") || PlayerPrefs.HasKey("0gr0"));

        Transform[] points = Enumerable.Range(0, 3).Select(i => { var t = new GameObject("e" + i).transform; t.position = new Vector3(i + 0.25f, 0.5f, -i); return t; }).ToArray();
        // Three points are saved, and loading two restores their positions; with areActual 3 a
        // load clears 13posE and 13vidaE to nulo.
        areaPropiedades.grabarPosicionesEnemigas(3, points, 2);
        foreach (Transform t in points) t.position = Vector3.zero;
        areaPropiedades.cargarPosiciones(3, points.Take(2).ToArray());
        Assert.Equal(new[] { new Vector3(0.25f, 0.5f, 0), new Vector3(1.25f, 0.5f, -1) }, points.Take(2).Select(t => t.position));
        areaPropiedades.areActual = 3;
        areaPropiedades.cargarPosiciones(3, points);
        Assert.Equal(("nulo", "nulo"), (PlayerPrefs.GetString("13posE"), PlayerPrefs.GetString("13vidaE")));
        inteligeniaNPC.enemiHP = new[] { 40, 0, 70 };
        areaPropiedades.tipoUniRand = new[] { 2, 4, 1 };
        // Enemy lives and types round-trip through grabarVidasEne and cargarVidasEne.
        areaPropiedades.grabarVidasEne(3, inteligeniaNPC.enemiHP, 3);
        inteligeniaNPC.enemiHP = new int[3];
        areaPropiedades.tipoUniRand = new int[3];
        areaPropiedades.cargarVidasEne(3);
        Assert.Equal(new[] { 40, 0, 70 }, inteligeniaNPC.enemiHP);
        Assert.Equal(new[] { 2, 4, 1 }, areaPropiedades.tipoUniRand);

        // At mejoras 1,2,1,1 vitality reads 220, 190, 170 and 520, and 0 for index 4. Hero 1's
        // third skill reads N/A at level 1, and index 7 has no skill.
        areaPropiedades.mejoras = new[] { 1, 2, 1, 1 };
        Assert.Equal((220, 190, 170, 520, 0), (areaPropiedades.pedirVitalidades(0), areaPropiedades.pedirVitalidades(1), areaPropiedades.pedirVitalidades(2), areaPropiedades.pedirVitalidades(3), areaPropiedades.pedirVitalidades(4)));
        Assert.Equal((15, 30, 60, 30), (areaPropiedades.pedirDMGFiscio(0), areaPropiedades.pedirDMGFiscio(1), areaPropiedades.pedirDMGFiscio(2), areaPropiedades.pedirDMGFiscio(3)));
        Assert.Equal((30, 80, 40), (areaPropiedades.pedirDMGMagico(0), areaPropiedades.pedirDMGMagico(1), areaPropiedades.pedirDMGMagico(2)));
        Assert.Equal((50, 210), (areaPropiedades.daimionspedirDMGFiscio(1), areaPropiedades.daimionspedirHP(1)));
        Assert.Equal(("Golpe electrico", "Bola de Fuego", "Aura de Fuego", "N/A"), (areaPropiedades.pedirHabilidad1(1), areaPropiedades.pedirHabilidad2(1), areaPropiedades.pedirHabilidad3(1), areaPropiedades.pedirHabilidad1(7)));
        areaPropiedades.mejoras[1] = 1;
        Assert.Equal("N/A", areaPropiedades.pedirHabilidad3(1));

        // addGold adds to the saved 40, not to the 999 in memory, giving 45; -50 then leaves -5
        // with no floor at zero.
        areaPropiedades.oro = 999;
        areaPropiedades.addGold(5);
        Assert.Equal((45, 45), (areaPropiedades.oro, PlayerPrefs.GetInt("1ro0")));
        areaPropiedades.addGold(-50);
        Assert.Equal(-5, areaPropiedades.oro);
    }

    [Fact]
    public void E8_SummonsRegisterWithTheControlObjectAfterASecond()
    {
        // A control-tagged TowerDefense object is present; the summon's " , " log line appears
        // between 0.9 and 1.1 s.
        var tower = new GameObject("control") { tag = "control" };
        tower.AddComponent<TowerDefense>();
        var summon = Make("invocacion");
        summon.AddComponent<convocar>();
        summon.SetActive(true);
        Host.Run(0.9f);
        Assert.False(Logged(" , "));
        Host.Run(0.2f);
        Assert.True(Logged(" , "));

        Host.Reset();
        // With an Area enemy tagged control and two EnemyDarkantis-tagged children under the
        // summon, Alive reports two darkantis(Clone) for that enemy after 1.1 s.
        areaPropiedades.posicionActual = new[] { 0, 0, 0 };
        areaPropiedades.vidaPersonajes = new[] { 200, 0, 0, 0 };
        inteligeniaNPC npc = Area("EnemyUbilisk");
        npc.gameObject.tag = "control";
        npc.gameObject.SetActive(true);
        var group = Make("invocacion");
        group.AddComponent<convocar>();
        for (int i = 0; i < 2; i++) Make("s" + i, group, "EnemyDarkantis");
        group.SetActive(true);
        Host.Run(1.1f);
        Assert.Equal(2, Alive(npc.gameObject, "darkantis(Clone)").Length);
    }
}
