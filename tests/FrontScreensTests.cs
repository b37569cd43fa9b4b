/*
 * Drives the front-end scenes through Host, the simulated engine: language choice, logo, intro and
 * its skip, timed and pass-through loaders, the main and episode menus, pop-ups and touch release.
 * Each test builds its scene with the GameTest helpers and switches roots on so Awake runs after
 * the fields are wired. It then advances simulated time with Host.Step or Host.Run. Results are
 * read from Host.LoadedLevel, the recorded ad calls, opened URLs and GUI texts, or from messages
 * caught by Recorder components. Each test starts with Host reset and the game's statics at their
 * load values, and tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontScreensTests : GameTest
{
    /// <summary>
    /// The row's string is both the button's object name and its OnMouseEvents id; the selector is
    /// expected to map that id to the language in the second column and then load the level named
    /// logo.
    /// </summary>
    [Theory]
    [InlineData("Spanish", SystemLanguage.Spanish)]
    [InlineData("English", SystemLanguage.English)]
    public void A1_LanguageButtonSetsLanguageAndLoadsLogo(string id, SystemLanguage expected)
    {
        // ClickAt aims the mouse through the main camera, so a camera has to exist before the
        // click.
        MainCamera();
        var screen = new GameObject("LanguageSelector");
        screen.AddComponent<LanguageSelector>();
        var button = new GameObject(id);
        button.transform.parent = screen.transform;
        // With the default camera at the origin looking along +z, ten units out along z puts the
        // button's collider in view of the click.
        button.transform.position = new Vector3(0, 0, 10);
        button.AddComponent<BoxCollider>();
        button.AddComponent<OnMouseEvents>().id = id;
        // Presets the other language, so the equality check can only pass if the click itself
        // changed it.
        LanguageControl.SetLanguage(expected == SystemLanguage.English ? SystemLanguage.Spanish : SystemLanguage.English);

        ClickAt(button);

        Assert.Equal(expected, LanguageControl.language);
        Assert.Equal("logo", Host.LoadedLevel);
    }

    [Fact]
    public void A2_LogoFadesPlaysItsSoundAndLoadsSplash()
    {
        // Make leaves the root inactive, so fade and logo are wired before LogoControl wakes on
        // SetActive(true).
        var root = Make("Logo");
        var control = root.AddComponent<LogoControl>();
        control.fade = Make("fade", root);
        control.logo = Make("logo", root);
        // Each of the two children gets a renderer and a FadeControl for the logo sequence to act
        // on.
        foreach (GameObject g in new[] { control.fade, control.logo }) { WithRenderer(g); g.AddComponent<FadeControl>(); }
        root.SetActive(true);

        // After 4 simulated seconds nothing is loaded and the root's AudioSource is playing; one
        // more second, 5 s in all, brings Splash, so the load falls between 4 and 5 s.
        Host.Run(4f);
        Assert.Equal("", Host.LoadedLevel);
        Assert.True(root.GetComponent<AudioSource>().isPlaying);
        Host.Run(1f);
        Assert.Equal("Splash", Host.LoadedLevel);
    }
}

public class IntroAndPassThroughTests : GameTest
{
    /// <summary>
    /// Dialog label shared by the intro checks: an exSpriteFont named dialogos that also carries
    /// Ex2D_Dinamico.
    /// </summary>
    static exSpriteFont DialogBox()
    {
        exSpriteFont text = Label("dialogos");
        text.gameObject.AddComponent<Ex2D_Dinamico>();
        return text;
    }

    [Fact]
    public void A3_IntroShowsItsLinesAndCuesOnTimeThenLoadsPlugin()
    {
        exSpriteFont box = DialogBox();
        var root = Make("Intro");
        var intro = root.AddComponent<intro>();
        intro.dialogos = box.gameObject;
        var camara = Make("camara", root).AddComponent<camaraIntro>();
        camara.camara = Make("cam", root).transform;
        // Seven empty transforms p0 to p6 serve as camera positions; the Obelisk camaraIntro
        // reuses the same array.
        camara.posiciones = Enumerable.Range(0, 7).Select(i => Make("p" + i, root).transform).ToArray();
        var book = Make("libro", root);
        var libro = book.AddComponent<Animation>();
        book.AddComponent<libroScript>().animacion = Clip(libro, "open");
        var hojas = Make("hojas", root);
        WithRenderer(hojas, 2);
        // Six 1x1 textures named hoja0 to hoja5 on a renderer with two materials; the hoja2 check
        // reads the second material.
        hojas.AddComponent<libroHojas>().hojas = Enumerable.Range(0, 6).Select(i => new Texture2D(1, 1) { name = "hoja" + i }).ToArray();
        var musica = Make("musica", root).AddComponent<musica>();
        musica.posicion = root.transform;
        // Each clip lasts 100 s, longer than the whole 77 s this test runs.
        musica.musicas = new[] { new AudioClip { name = "m0", length = 100 }, new AudioClip { name = "m1", length = 100 }, new AudioClip { name = "m2", length = 100 } };
        var particles = Make("particles", root).AddComponent<particles2D>();
        Make("spawn", particles.gameObject).transform.localPosition = new Vector3(10, 0, 0);
        var bat = new GameObject("bat");
        // MarkPrefab flags bat as a prefab, so copies made by particles2D are named bat(Clone),
        // the name Host.Count looks for.
        Host.MarkPrefab(bat);
        bat.AddComponent<exSprite>(); bat.AddComponent<exSpriteAnimation>(); bat.AddComponent<moverpos>();
        particles.particula = bat;
        var obelisk = Make("Obelisk").AddComponent<camaraIntro>();
        obelisk.camara = obelisk.transform;
        obelisk.posiciones = camara.posiciones;
        intro.Obelisk = obelisk.gameObject;
        obelisk.gameObject.SetActive(true);
        root.SetActive(true);

        Host.Step(0.02f);
        Assert.Equal("Intro line 1", box.text);
        Host.Run(7.1f);
        Assert.Equal("Intro line 2", box.text);
        Assert.Equal(1, camara.id);
        Assert.True(libro["open"].speed < 0);
        Host.Run(21f);
        Assert.Equal("Intro line 5", box.text);
        Assert.Equal(10, Host.Count("bat(Clone)"));
        Host.Run(8f);
        Assert.Equal("hoja2", hojas.renderer.materials[1].mainTexture.name);
        Host.Run(29f);
        Assert.Equal("Intro line 11", box.text);
        Assert.Equal(6, camara.velocidad);
        Host.Run(11.3f);
        Assert.Equal(1, obelisk.id);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.6f);
        Assert.Equal("plugin", Host.LoadedLevel);
        // Over the whole run no log line may start with Error or Exception.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }
}

public class IntroSkipTests : GameTest
{
    [Fact]
    public void A3_AButtonPressSkipsTheIntro()
    {
        // Only the intro and its label are built; a single OnButton message carrying an
        // OnMouseEvents with no id set is expected to jump straight to plugin within one step.
        var root = Make("Intro");
        root.AddComponent<intro>().dialogos = Label("dialogos").gameObject;
        root.SetActive(true);
        root.SendMessage("OnButton", Make("skip", root).AddComponent<OnMouseEvents>());
        Host.Step(0.02f);
        Assert.Equal("plugin", Host.LoadedLevel);
    }
}

public class PassThroughAndMenuTests : GameTest
{
    [Fact]
    public void A4_TimedSceneSavesTheNextMissionShowsTheBannerAndLoads()
    {
        // The run is set on Android, the platform under which these ad calls are expected.
        Host.Platform = RuntimePlatform.Android;
        // With mision 3 the key 0Cmis is expected to hold 4 after the load, one past the current
        // mission.
        areaPropiedades.mision = 3;
        var go = Make("timer");
        var timer = go.AddComponent<CargarEscenaTime>();
        timer.time = 2;
        go.SetActive(true);
        // With time = 2, after 1.9 s nothing is loaded and the close-banner call is the only one
        // made; 0.2 s more, 2.1 s in all, loads selector and adds the banner call as the second
        // entry.
        Host.Run(1.9f);
        Assert.Equal("", Host.LoadedLevel);
        Assert.Equal(new[] { "Adunion.CloseBanner" }, Host.AdCalls);
        Host.Run(0.2f);
        Assert.Equal("selector", Host.LoadedLevel);
        Assert.Equal(4, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal("Adunion.Banner 1", Host.AdCalls[1]);
    }

    [Fact]
    public void A4_ButtonAndPassThroughScenesLoadTheirLevel()
    {
        var go = Make("timer");
        // With cargar set, a button press loads that level instead of waiting out the timer; with
        // statics at load values the key 0Cmis is expected to hold 1.
        go.AddComponent<CargarEscenaTime>().cargar = "mapa1";
        go.SetActive(true);
        go.SendMessage("OnButton", go.AddComponent<OnMouseEvents>());
        Host.Step(0.02f);
        Assert.Equal("mapa1", Host.LoadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("0Cmis"));

        var pass = Make("pass");
        // LoadScene needs no input: its scene is loaded on the first step.
        pass.AddComponent<LoadScene>().scene = "menu";
        pass.SetActive(true);
        Host.Step(0.02f);
        Assert.Equal("menu", Host.LoadedLevel);

        exSpriteFont box = Label("dialogos");
        box.gameObject.AddComponent<Ex2D_Dinamico>();
        var tuto = Make("tuto").AddComponent<tutorialTextos>();
        tuto.dialogos = box.gameObject;
        tuto.ponerdialogo(3);
        Assert.Equal("Tutorial line 3", box.text);
        tuto.actor = true;
        tuto.ponerdialogo(4);
        Assert.Equal("CaptainTutorial line 4", box.text);
        // cargaNivel is expected to load the named level on the next step.
        tuto.cargaNivel("selector");
        Host.Step(0.02f);
        Assert.Equal("selector", Host.LoadedLevel);
    }

    /// <summary>
    /// Menu root whose MenuControl uses the root itself as posicion; it is left inactive so the
    /// caller can finish wiring.
    /// </summary>
    static (GameObject root, MenuControl menu) Menu()
    {
        var root = Make("menu");
        var menu = root.AddComponent<MenuControl>();
        menu.posicion = root.transform;
        return (root, menu);
    }

    /// <summary>
    /// Party slots 0 and 1 hold heroes 0 and 1 with the given lives; hero 0 is unlocked and hero
    /// 1's lock flag is unlocked1.
    /// </summary>
    static void Party(int vida0, int vida1, int unlocked1)
    {
        areaPropiedades.posicionActual[0] = 0;
        areaPropiedades.posicionActual[1] = 1;
        areaPropiedades.vidaPersonajes[0] = vida0;
        areaPropiedades.vidaPersonajes[1] = vida1;
        areaPropiedades.bloqueos[0] = 1;
        areaPropiedades.bloqueos[1] = unlocked1;
    }

    [Fact]
    public void A5_MenuStartShowsAdsAndEnablesPlayOnlyForALivingUnlockedParty()
    {
        Host.Platform = RuntimePlatform.Android;
        var revmob = Make("Revmob");
        revmob.AddComponent<RevMobSampleAppJavaScript>().escena = "";
        revmob.SetActive(true);
        Party(200, 150, 1);
        var (root, menu) = Menu();
        // The Recorder on the root collects what MenuControl sends there; only
        // actualizarPortaretratos 0 is expected.
        root.AddComponent<Recorder>();
        var play = Make("play", root);
        play.AddComponent<exSprite>();
        var box = play.AddComponent<BoxCollider>();
        // activarDesactivar on play is the component expected to dim the sprite and switch its
        // collider.
        play.AddComponent<activarDesactivar>();
        root.SetActive(true);

        // After 0.1 s with lives of 200 and 150 and both heroes unlocked, the test expects the
        // banner call, the fullscreen log line, full alpha and an enabled collider.
        Host.Run(0.1f);
        Assert.Contains("Adunion.Banner 1", Host.AdCalls);
        Assert.True(Logged("Show Fullscreen"));
        Assert.Equal(new[] { "actualizarPortaretratos 0" }, root.GetComponent<Recorder>().got);
        Assert.Equal(1f, play.GetComponent<exSprite>().color.a);
        Assert.True(box.enabled);

        // Each actualizar checks the party again. A dead hero 1 gives alpha 0.25 and no collider,
        // and a locked hero 1 also disables it. Lives of 1 and 1 enable it again, so any life
        // above zero counts.
        Party(200, 0, 1);
        menu.actualizar();
        Assert.Equal(0.25f, play.GetComponent<exSprite>().color.a);
        Assert.False(box.enabled);
        Party(200, 150, 0);
        menu.actualizar();
        Assert.False(box.enabled);
        Party(1, 1, 1);
        menu.actualizar();
        Assert.True(box.enabled);
    }

    /// <summary>
    /// With slot 1, selector leads to episodio1, while the other ids load the level of the same
    /// name.
    /// </summary>
    [Theory]
    [InlineData("tienda", "tienda")]
    [InlineData("selector", "episodio1")]
    [InlineData("menu", "menu")]
    [InlineData("creditos", "creditos")]
    public void A5_MenuButtonsLoadTheirScenes(string id, string level)
    {
        areaPropiedades.slot = 1;
        var (root, menu) = Menu();
        root.SetActive(true);
        var button = Make(id, root).AddComponent<OnMouseEvents>();
        button.id = id;
        menu.OnButton(button);
        Host.Step(0.02f);
        Assert.Equal(level, Host.LoadedLevel);
    }

    [Fact]
    public void A5_MenuButtonsOpenStorePagesAskToExitAndGateTheMap()
    {
        Host.Platform = RuntimePlatform.Android;
        var (root, menu) = Menu();
        root.AddComponent<PopUpControlGUI>();
        root.SetActive(true);
        // Local helper making a child button whose id equals its name.
        OnMouseEvents Button(string id) { var b = Make(id, root).AddComponent<OnMouseEvents>(); b.id = id; return b; }

        // rate and More each open one URL; the second is checked for a fixed substring.
        menu.OnButton(Button("rate"));
        menu.OnButton(Button("More"));
        Assert.Equal(2, Host.OpenedUrls.Count);
        Assert.Contains("angrywolves", Host.OpenedUrls[1]);

        // exitgame makes a fullscreen ad call at once and shows the Exit? question from
        // PopUpControlGUI on the next step; YES then asks Host to quit.
        menu.OnButton(Button("exitgame"));
        Assert.Contains("Adunion.FullScreen gameexit", Host.AdCalls);
        Host.Step(0.02f);
        Assert.Contains("Exit?", Host.GuiTexts);
        Host.Click("YES");
        Host.Step(0.02f);
        Assert.True(Host.QuitAsked);

        // mapa1 is gated like the play button: a dead hero 1 leaves no level loaded, a living one
        // loads mapa1.
        Party(200, 0, 1);
        menu.OnButton(Button("mapa1"));
        Host.Step(0.02f);
        Assert.Equal("", Host.LoadedLevel);
        Party(200, 150, 1);
        menu.OnButton(Button("mapa1"));
        Host.Step(0.02f);
        Assert.Equal("mapa1", Host.LoadedLevel);
    }

    [Fact]
    public void A5_HeroSwitchAndDialogueButtonsReachTheirReceivers()
    {
        // top sits above the menu root so messages sent upward reach its Recorder; mision gets a
        // Recorder of its own.
        var top = Make("top");
        var up = top.AddComponent<Recorder>();
        var (root, menu) = Menu();
        root.transform.parent = top.transform;
        menu.mision = Make("mision");
        var mision = menu.mision.AddComponent<Recorder>();
        menu.mision.SetActive(true);
        top.SetActive(true);
        root.SetActive(true);
        OnMouseEvents Button(string id) { var b = Make(id, root).AddComponent<OnMouseEvents>(); b.id = id; return b; }

        // cambiarpersonaje sets selector to 1 and Tab flips it back to 0.
        menu.OnButton(Button("cambiarpersonaje"));
        Assert.Equal(1, areaPropiedades.selector);
        Key(KeyCode.Tab);
        Assert.Equal(0, areaPropiedades.selector);

        // With menuSelect false and two players, Tab moves to slot 1 only while hero 1 is alive.
        menu.menuSelect = false;
        inteligeniaNPC.playerTotal = 2;
        Party(200, 0, 1);
        Key(KeyCode.Tab);
        Assert.Equal(0, areaPropiedades.selector);
        Party(200, 150, 1);
        Key(KeyCode.Tab);
        Assert.Equal(1, areaPropiedades.selector);

        // Seven inputs, five buttons and two keys, yield two messages on top and five on mision;
        // the arrays fix their order, and verdialogos carries False.
        menu.OnButton(Button("salir"));
        menu.OnButton(Button("salir2"));
        menu.OnButton(Button("sgte"));
        Key(KeyCode.Space);
        Key(KeyCode.Return);
        menu.OnButton(Button("verdialogos"));
        menu.OnButton(Button("next"));
        Assert.Equal(new[] { "esperarParaSalir", "verdialogos False" }, up.got);
        Assert.Equal(new[] { "esperarParaSalir", "pedirDialogos", "pedirDialogos", "pedirDialogos", "verdialogos False" }, mision.got);
    }
}

public class EpisodeMenuAndPopUpTests : GameTest
{
    [Fact]
    public void A6_HoveredButtonGrowsAndOnceSettledPicksTheEpisode()
    {
        // Runs as OSXPlayer; cambiarMouse is expected to hide the system cursor while a button is
        // hovered and show it otherwise.
        Host.Platform = RuntimePlatform.OSXPlayer;
        MainCamera();
        var cursor = Make("mouseCursor");
        cursor.AddComponent<cambiarMouse>();
        cursor.SetActive(true);
        var root = Make("menuGeneral");
        root.AddComponent<menuGeneral>();
        var go = Make("episodio2", root);
        go.transform.position = new Vector3(0, 0, 10);
        go.AddComponent<BoxCollider>();
        go.AddComponent<button>().accion = "episodio2";
        root.SetActive(true);

        // 0.2 s of hover grows episodio2 to scale 1.1 and hides the cursor; moving the mouse to
        // the corner shows it again after one step.
        Host.MousePosition = Host.ScreenPoint(go.transform.position);
        Host.Run(0.2f);
        Assert.Equal(1.1f, go.transform.localScale.x, 3);
        Assert.False(Screen.showCursor);
        Host.MousePosition = Vector3.zero;
        Host.Step(0.02f);
        Assert.True(Screen.showCursor);
        // 0.4 s after the click slot is 1 for episodio2; the level checked 0.5 s after the tienda
        // message is episodio1.
        ClickAt(go);
        Host.Run(0.4f);
        Assert.Equal(1, areaPropiedades.slot);
        root.SendMessage("menu", "tienda");
        Host.Run(0.5f);
        Assert.Equal("episodio1", Host.LoadedLevel);
    }

    [Fact]
    public void A6_EpisodeMenuGatesTheTutorialAndTheMap()
    {
        // Pick starts a fresh Host, sets the key 0tuto, runs menuGeneral's menu action for 0.6 s
        // and returns the level loaded, or empty when none is.
        string Pick(string accion, int tuto = 0)
        {
            Host.Reset();
            PlayerPrefs.SetInt("0tuto", tuto);
            var root = Make("menuGeneral");
            root.AddComponent<menuGeneral>();
            root.SetActive(true);
            root.SendMessage("menu", accion);
            Host.Run(0.6f);
            return Host.LoadedLevel;
        }
        // selectScreen1 leads to tutorial while 0tuto is 0 and to selector when it is 1.
        Assert.Equal("tutorial", Pick("selectScreen1"));
        Assert.Equal("selector", Pick("selectScreen1", 1));
        // Slot 1 holds hero 1, unlocked but at life 0, so Mapa1 loads nothing until that life is
        // set to 1.
        areaPropiedades.posicionActual = new[] { 0, 1, 0 };
        areaPropiedades.vidaPersonajes = new[] { 200, 0, 0, 0 };
        areaPropiedades.bloqueos = new[] { 1, 1, 0, 1 };
        Assert.Equal("", Pick("Mapa1"));
        areaPropiedades.vidaPersonajes[1] = 1;
        Assert.Equal("mapa1", Pick("Mapa1"));
    }

    /// <summary>
    /// Builds a PopUp with its window, message label and three option objects, plus a plataformas
    /// object whose Recorder catches apagarObjetos; one step lets the popup hide its window before
    /// the checks.
    /// </summary>
    static PopUp PopUpScene(out Recorder platforms)
    {
        var plat = Make("plataformas");
        platforms = plat.AddComponent<Recorder>();
        plat.SetActive(true);
        var root = Make("popup");
        var popup = root.AddComponent<PopUp>();
        popup.popup_ = Make("window", root);
        popup.mensaje_ = Label("mensaje", root).gameObject;
        popup.op1 = Make("yes", root); popup.op2 = Make("no", root); popup.op3 = Make("ok", root);
        root.SetActive(true);
        Host.Step(0.02f);
        return popup;
    }

    /// <summary>
    /// Sends OnButton carrying a new OnMouseEvents of the given id to the popup, then steps once.
    /// </summary>
    static void Press(PopUp popup, string id)
    {
        var b = Make(id, popup.gameObject).AddComponent<OnMouseEvents>();
        b.id = id;
        popup.gameObject.SendMessage("OnButton", b);
        Host.Step(0.02f);
    }

    [Fact]
    public void A7_PopUpAsksWithPlatformsOffAndRunsItsAction()
    {
        PopUp popup = PopUpScene(out Recorder platforms);
        Assert.False(popup.popup_.activeSelf);
        var root = Make("menuGeneral");
        root.AddComponent<menuGeneral>();
        root.SetActive(true);
        // The time action opens the window with its question in the two-choice layout, op3 hidden.
        root.SendMessage("menu", "time");
        Assert.True(popup.popup_.activeSelf);
        Assert.Equal("you want to\nspend a day?", popup.mensaje_.GetComponent<exSpriteFont>().text);
        Assert.True(popup.op1.activeSelf && popup.op2.activeSelf && !popup.op3.activeSelf);
        // No closes the window; the platforms were switched off on opening and back on at closing,
        // and no level loads.
        Press(popup, "No");
        Assert.False(popup.popup_.activeSelf);
        Assert.Equal(new[] { "apagarObjetos False", "apagarObjetos True" }, platforms.got);
        Assert.Equal("", Host.LoadedLevel);

        // A single-option popup shows only op3; OK then runs its action, expected to load time2.
        popup.ActualizarPopUP("done", false, "pasarDias2");
        Assert.True(popup.op3.activeSelf && !popup.op1.activeSelf);
        Press(popup, "OK");
        Assert.Equal("time2", Host.LoadedLevel);

        // A fresh popup scene, where yes on the time question loads time.
        popup = PopUpScene(out _);
        root = Make("menuGeneral");
        root.AddComponent<menuGeneral>();
        root.SetActive(true);
        root.SendMessage("menu", "time");
        Press(popup, "yes");
        Assert.Equal("time", Host.LoadedLevel);
    }

    [Fact]
    public void A7_GuiPopUpAnswersOnceAndDropsASecondQuestion()
    {
        // The GUI popup is driven by static Show calls; a question shown while another is still
        // open is dropped.
        var go = new GameObject("gui");
        go.AddComponent<PopUpControlGUI>();
        var answers = new System.Collections.Generic.List<string>();
        PopUpControlGUI.Show("First?", b => answers.Add("first " + b));
        PopUpControlGUI.Show("Second?", b => answers.Add("second " + b));
        Host.Step(0.02f);
        Assert.Contains("First?", Host.GuiTexts);
        Assert.DoesNotContain("Second?", Host.GuiTexts);
        // Two NO clicks answer only the first question; the second never appears and no GUI text
        // is left.
        Host.Click("NO");
        Host.Step(0.02f);
        Host.Click("NO");
        Host.Step(0.02f);
        Assert.Equal(new[] { "first False" }, answers);
        Assert.Empty(Host.GuiTexts);
        // A Show made inside the answer callback is kept: its question appears one step after the
        // answer.
        PopUpControlGUI.Show("Third?", b => { answers.Add("third " + b); PopUpControlGUI.Show("Sure?", s => answers.Add("sure " + s)); });
        Host.Click("YES");
        Host.Step(0.02f);
        Assert.Equal("third True", answers[1]);
        Host.Step(0.02f);
        Assert.Contains("Sure?", Host.GuiTexts);
        Host.Click("YES");
        Host.Step(0.02f);
        Assert.Equal("sure True", answers[2]);
    }

    [Fact]
    public void A1_ATouchReleasedOffTheButtonEndsItsPress()
    {
        MainCamera();
        var button = new GameObject("Spanish");
        button.transform.position = new Vector3(0, 0, 10);
        button.AddComponent<BoxCollider>();
        var b = button.AddComponent<OnMouseEvents>();
        // scaleDown makes the button shrink while pressed; its scale is expected back at 1 after
        // release.
        b.scaleDown = true;
        // A touch beginning on the button returns true and sets mouseDown. An ended touch at
        // (5,5), off the collider, returns false and clears mouseDown within 0.5 s.
        Assert.True(b.CheckTouch(true, false, Host.ScreenPoint(button.transform.position)));
        Host.Run(0.5f);
        Assert.True(b.mouseDown);
        Assert.False(b.CheckTouch(false, true, new Vector2(5, 5)));
        Host.Run(0.5f);
        Assert.False(b.mouseDown);
        Assert.Equal(1, button.transform.localScale.x, 2);
    }
}

public class LoadingAndVersionTests : GameTest
{
    /// <summary>
    /// Tips helper: a randomTip with three images, intervalo 1, the given pantallas count and a tip
    /// label.
    /// </summary>
    static randomTip Tips(int pantallas)
    {
        var go = Make("tips");
        WithRenderer(go);
        var tip = go.AddComponent<randomTip>();
        tip.imagenes = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        tip.intervalo = 1;
        tip.pantallas = pantallas;
        tip.textEx2D = Label("tip").gameObject;
        go.SetActive(true);
        return tip;
    }

    [Fact]
    public void A8_LoadingTipClearsEnemiesRestoresHeroesAndLoadsAfterItsTicks()
    {
        // 03posE is filled beforehand so its clearing shows; 0Cmis 3 and mejoras[0] = 1 set up the
        // party the tip rebuilds.
        PlayerPrefs.SetString("03posE", "1,2,3");
        PlayerPrefs.SetInt("0Cmis", 3);
        areaPropiedades.mejoras = new[] { 1, 0, 0, 0 };
        randomTip tip = Tips(2);
        Host.Step(0.02f);
        Assert.Equal("nulo", PlayerPrefs.GetString("03posE"));
        Assert.Equal("nulo", PlayerPrefs.GetString("07tipoE"));
        // Lives after one step are 220 for hero 0 with one upgrade, 150 for hero 2 and 0 for
        // heroes 1 and 3; hero 0's 220 is also saved under 0hpP0.
        Assert.Equal(new[] { 220, 0, 150, 0 }, areaPropiedades.vidaPersonajes);
        Assert.Equal(220, PlayerPrefs.GetInt("0hpP0"));
        Assert.Contains(tip.renderer.material.mainTexture, tip.imagenes);
        // Two ticks of intervalo 1: nothing is loaded at 1.92 s, and selector is loaded by 2.12 s.
        Host.Run(1.9f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal("selector", Host.LoadedLevel);
    }

    [Fact]
    public void A8_HeroOneIsRestoredPastMissionThreeAndTheWebBuildWaitsForItsData()
    {
        // With 0Cmis at 4, past mission three, hero 1 comes back at 150. With pantallas 0 and
        // esperarCargaData set, the level stays unloaded through 3.1 s until webplayer.dataCount
        // reaches 10, then selector loads within 1 s.
        PlayerPrefs.SetInt("0Cmis", 4);
        Tips(0).esperarCargaData = true;
        Host.Run(3.1f);
        Assert.Equal(150, areaPropiedades.vidaPersonajes[1]);
        Assert.Equal("", Host.LoadedLevel);
        webplayer.dataCount = 10;
        Host.Run(1f);
        Assert.Equal("selector", Host.LoadedLevel);
    }

    [Fact]
    public void A9_GoldIsGivenOnceOutsideTheWebBuild()
    {
        // A temp prefs file lets the second Start see what the first one saved.
        string prefs = System.IO.Path.GetTempFileName();
        // Start resets Host, reopens the same prefs file and runs VersionControl for one step.
        void Start() { Host.Reset(); Host.SetPrefsFile(prefs); var go = Make("version"); go.AddComponent<VersionControl>(); go.SetActive(true); Host.Step(0.02f); }
        Start();
        // The first run grants 100 gold; after 30 is spent a second run leaves 70 under 0ro0, so
        // the grant is not repeated. With the file deleted and navegadorWeb set, no 0ro0 key is
        // written.
        Assert.Equal(100, areaPropiedades.oro);
        areaPropiedades.addGold(-30);
        Start();
        Assert.Equal(70, PlayerPrefs.GetInt("0ro0"));
        System.IO.File.Delete(prefs);
        Host.Reset();
        webplayer.navegadorWeb = true;
        Start();
        Assert.False(PlayerPrefs.HasKey("0ro0"));
    }

    [Fact]
    public void A9_SavedEnemiesAreClearedOnANewDayAndOnANewVersion()
    {
        // Each Start rewrites 02vidaE as 40 and runs resetMonsters once, so any later nulo comes
        // from that run.
        void Start() { PlayerPrefs.SetString("02vidaE", "40"); var go = Make("reset"); go.AddComponent<resetMonsters>(); go.SetActive(true); Host.Step(0.02f); }
        int today = System.DateTime.Now.DayOfYear;
        // Same day and version 1.0.5 keep the value; a stored day of today + 1 or 0 clears it, and
        // 0 is then replaced by today.
        PlayerPrefs.SetInt("0actDey", today);
        PlayerPrefs.SetString("0versionActual", "1.0.5");
        Start();
        Assert.Equal("40", PlayerPrefs.GetString("02vidaE"));
        PlayerPrefs.SetInt("0actDey", today + 1);
        Start();
        Assert.Equal("nulo", PlayerPrefs.GetString("02vidaE"));
        PlayerPrefs.SetInt("0actDey", 0);
        Start();
        Assert.Equal("nulo", PlayerPrefs.GetString("02vidaE"));
        Assert.Equal(today, PlayerPrefs.GetInt("0actDey"));
        PlayerPrefs.SetString("0posP1", "1,2,3");
        // A stored version of 1.0.4 clears the value, replaces 0posP1 with a fixed position and
        // sets the version to 1.0.5.
        PlayerPrefs.SetString("0versionActual", "1.0.4");
        Start();
        Assert.Equal("nulo", PlayerPrefs.GetString("02vidaE"));
        Assert.Equal("-147.3212,-0.05245178,186.0896", PlayerPrefs.GetString("0posP1"));
        Assert.Equal("1.0.5", PlayerPrefs.GetString("0versionActual"));
    }

    [Fact]
    public void A10_SocialButtonOpensItsIdAsAUrl()
    {
        // social is expected to open the button's id as a URL, once, on OnMouseUpAsButton.
        var go = Make("social");
        go.AddComponent<social>();
        var b = go.AddComponent<OnMouseEvents>();
        b.id = "https://social.example/game";
        go.SetActive(true);
        b.OnMouseUpAsButton();
        Assert.Equal(new[] { "https://social.example/game" }, Host.OpenedUrls);
    }
}
