/*
 * Drives the ad and web-save components through the fake host and checks what reaches it: the
 * ordered SDK calls in Host.AdCalls, page calls in BrowserPage.Calls, loaded levels and player
 * prefs. Each test builds objects with Make and sets their fields before SetActive, so the first
 * frame sees them. It then advances time with Host.Step, a single 0.02 s frame, or Host.Run, a
 * span of seconds, and asserts on what the host recorded. Host.Reset starts a second scene inside
 * the same test, so only state set after it shapes the next part.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void B1_BannerGoesThroughMoPubWhenDisabledElseAdunionOnAndroidOnly()
    {
        // The platform has not been set yet, and the test expects these Show and Hide calls to
        // record nothing.
        BannerControl.Show();
        BannerControl.Hide();
        Assert.Empty(Host.AdCalls);
        Host.Platform = RuntimePlatform.Android;
        // Activating the Letang object is the only step before the next Hide, so the test ties
        // 'Adunion.Banner 1' to it. Once Publisher.disabled is set, the same Show and Hide go to
        // MoPub instead of Adunion.
        var letang = Make("letang");
        letang.AddComponent<Letang>();
        letang.SetActive(true);
        BannerControl.Hide();
        Publisher.disabled = true;
        BannerControl.Show();
        BannerControl.Hide();
        Assert.Equal(new[] { "Adunion.Banner 1", "Adunion.CloseBanner", "MoPub.Show", "MoPub.Hide" }, Host.AdCalls);
    }

    [Fact]
    public void B1_MoPubDestroyAndDestroyMeIfRemoveTheirObjectAsTheirFlagsSay()
    {
        // Adds T, lets the caller set its fields, and only then activates the object, so the flags
        // are in place when the component first runs.
        GameObject With<T>(System.Action<T> set = null) where T : Component
        {
            var go = Make(typeof(T).Name);
            T component = go.AddComponent<T>();
            set?.Invoke(component);
            go.SetActive(true);
            return go;
        }
        GameObject mopubOn = With<MoPubDestroy>();
        GameObject android = With<DestroyMeIf>(d => d.android = true);
        GameObject ios = With<DestroyMeIf>(d => d.iOS = true);
        // The first MoPubDestroy was activated while the flag was still false and is removed; the
        // later one is kept. So each one decides from the flag as it stands when it is activated.
        Publisher.disabled = true;
        GameObject mopubOff = With<MoPubDestroy>();
        // Removal only shows after a frame. The checks use == null rather than Assert.Null,
        // because a destroyed object still exists as a C# reference.
        Host.Step(0.02f);
        Assert.True(mopubOn == null);
        Assert.True(android == null);
        Assert.True(ios != null);
        Assert.True(mopubOff != null);
    }

    [Fact]
    public void B2_UnlockDownloadFailsSoAndroidInitialisesAdsAndShowsTheStartAd()
    {
        Host.Platform = RuntimePlatform.Android;
        var go = Make("Publisher");
        go.AddComponent<Publisher>();
        go.SetActive(true);
        // Init is expected only after two frames. WWW here fails at once, which is the path the
        // test name describes.
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(new[] { "Adunion.Init" }, Host.AdCalls);
        // By half a second later the game-start full-screen ad is the last call. The Publisher
        // component is gone but its object stays, and the pref is still 0.
        Host.Run(0.5f);
        Assert.Equal("Adunion.FullScreen gamestart", Host.AdCalls.Last());
        Assert.False(Publisher.disabled);
        Assert.Null(go.GetComponent<Publisher>());
        Assert.True(go != null);
        Assert.Equal(0, PlayerPrefs.GetInt("pu6l1sh3rfr33"));

        Host.Reset();
        // The pref is already 1 before the object exists, so one frame is enough for
        // Publisher.disabled to be set and the whole object to be removed with no ad call.
        PlayerPrefs.SetInt("pu6l1sh3rfr33", 1);
        go = Make("Publisher");
        go.AddComponent<Publisher>();
        go.SetActive(true);
        Host.Step(0.02f);
        Assert.True(Publisher.disabled);
        Assert.True(go == null);
        Assert.Empty(Host.AdCalls);
    }

    [Fact]
    public void B3_AdunionSampleInitialisesOnAndroidAndItsButtonsReachTheSdkThereOnly()
    {
        var go = Make("adunion");
        go.AddComponent<AdunionUnityJs>().letang_ = true;
        go.SetActive(true);
        // GUI.Button returns true when Host.frameClicks holds its label. Off Android, this click
        // and a second of running reach no SDK, yet the button labels are still drawn.
        Host.Click("Show start");
        Host.Run(1f);
        Assert.Empty(Host.AdCalls);
        Assert.Contains("Close banner ad", Host.GuiTexts);

        Host.Reset();
        Host.Platform = RuntimePlatform.Android;
        go = Make("adunion");
        go.AddComponent<AdunionUnityJs>().letang_ = true;
        go.SetActive(true);
        // On Android the Init call is already recorded when SetActive returns, before any step.
        Assert.Equal(new[] { "Adunion.Init" }, Host.AdCalls);
        Host.Run(0.6f);
        Assert.Equal("Adunion.FullScreen gamestart", Host.AdCalls.Last());
        Host.Click("Show game gift");
        Host.Step(0.02f);
        Host.Click("close ad");
        Host.Step(0.02f);
        // Skip(2) drops Init and the game-start ad. What remains is the gift ad and the banner
        // close caused by the two clicks.
        Assert.Equal(new[] { "Adunion.FullScreen gamegift", "Adunion.CloseBanner" }, Host.AdCalls.Skip(2));
    }

    /// <summary>
    /// Sets both IDs and the scene name before activation; an empty escena means no level is ever
    /// loaded.
    /// </summary>
    static RevMobSampleAppJavaScript RevMobScene(string escena)
    {
        var go = Make("Revmob");
        var sample = go.AddComponent<RevMobSampleAppJavaScript>();
        sample.AndroidID = "and-1";
        sample.IOSID = "ios-1";
        sample.escena = escena;
        go.SetActive(true);
        return sample;
    }

    [Fact]
    public void B4_RevMobStartsASessionShowsTheBannerOnAPhoneAndLoadsItsScene()
    {
        Host.Platform = RuntimePlatform.Android;
        RevMobScene("menu");
        // After one frame the session has started with both IDs and with testing turned off.
        Host.Step(0.02f);
        Assert.Equal(new[] { "RevMob.Start and-1 ios-1", "RevMob.Testing DISABLED" }, Host.AdCalls);
        // By 1.1 s the bottom banner is up, but the level only loads at some point in the
        // following second.
        Host.Run(1.1f);
        Assert.Equal("RevMob.Banner BOTTOM 300 20 200 40", Host.AdCalls.Last());
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(1f);
        Assert.Equal("menu", Host.LoadedLevel);

        Host.Reset();
        // The Android platform is not set again after Host.Reset. The test then expects only the
        // two session calls, with no banner and no level.
        RevMobScene("");
        Host.Run(3f);
        Assert.Equal(2, Host.AdCalls.Count);
        Assert.Equal("", Host.LoadedLevel);
    }

    [Fact]
    public void B4_EveryFourthFullscreenRequestShowsOneAndAutoshowAsksAfterThreeSeconds()
    {
        Host.Platform = RuntimePlatform.IPhonePlayer;
        RevMobSampleAppJavaScript sample = RevMobScene("");
        var auto = Make("autoshow");
        auto.AddComponent<autoshow>();
        auto.SetActive(true);
        // autoshow asks for the full-screen ad between 2.9 s and 3.1 s, which the test sees
        // through the 'Show Fullscreen' log line.
        Host.Run(2.9f);
        Assert.False(Logged("Show Fullscreen"));
        Host.Run(0.2f);
        Assert.True(Logged("Show Fullscreen"));
        // Counting autoshow's request as the first, these two are the second and third, so nothing
        // shows. The next call is the fourth and shows one ad; three more (the fifth to seventh)
        // add none.
        for (int i = 0; i < 2; i++) sample.showFullscreen();
        Assert.DoesNotContain("RevMob.Fullscreen", Host.AdCalls);
        sample.showFullscreen();
        Assert.Single(Host.AdCalls, "RevMob.Fullscreen");
        for (int i = 0; i < 3; i++) sample.showFullscreen();
        Assert.Single(Host.AdCalls, "RevMob.Fullscreen");
    }
}

public class WebSaveTests : GameTest
{
    /// <summary>
    /// Builds the webplayer with desconectar set. With withLogin it also adds logeoGoogle and fills
    /// in its background, texture and text label before activation.
    /// </summary>
    static GameObject Web(bool withLogin = true)
    {
        var go = Make("webplayer");
        go.AddComponent<webplayer>().desconectar = true;
        if (!withLogin) { go.SetActive(true); return go; }
        var login = go.AddComponent<logeoGoogle>();
        login.fondo = Make("fondo", go);
        WithRenderer(login.fondo);
        login.textura = new Texture2D(1, 1);
        login.textoEx2D = Label("texto", go);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Writes eight keys into the given slot. The asserts below read a slot's key as the slot
    /// number followed by the key, so slot 1's Cmis is '1Cmis'.
    /// </summary>
    static void SaveSlot(int slot, int mission, int crystals, string fog)
    {
        areaPropiedades.guardarData("hpP0", 200 + slot, slot);
        areaPropiedades.guardarData("2mJr", 3, slot);
        areaPropiedades.guardarData("Cmis", mission, slot);
        areaPropiedades.guardarData("gr0", crystals, slot);
        areaPropiedades.guardarData("1MercD", 40 + slot, slot);
        areaPropiedades.guardarData("muertePlD0", 7, slot);
        areaPropiedades.guardarData("posP1", "1,2," + slot, slot);
        areaPropiedades.guardarData("fg3", fog, slot);
    }

    [Fact]
    public void B5_LoginRestoresEachSlotFromTheSavedWebRecord()
    {
        SaveSlot(0, 5, 1200, "0101");
        SaveSlot(1, 9, 3400, "1111");
        // The seven ParseDatos sections, joined by '&&&', form the web record that the login later
        // restores.
        string saved = string.Join("&&&", ParseDatos.vidaParse(), ParseDatos.mejoraParse(), ParseDatos.misionParse(),
            ParseDatos.mercenariosParse(), ParseDatos.muertesParse(), ParseDatos.posicionParse(), ParseDatos.fogParse());

        Host.Reset();
        BrowserPage.SignedInPlayer = "Ana";
        BrowserPage.Record = saved;
        GameObject web = Web();
        // The page's logeo() call comes between 1.9 s and 2.1 s. By 2.2 s the level is 'logo' and
        // both slots are back in player prefs; slot 2 was never saved, so it has no keys.
        Host.Run(1.9f);
        Assert.Empty(BrowserPage.Calls);
        Host.Run(0.2f);
        Assert.Equal("logeo()", BrowserPage.Calls[0]);
        Host.Run(0.1f);
        Assert.Equal("logo", Host.LoadedLevel);
        Assert.Equal("Ana", areaPropiedades.nombre);
        Assert.Equal(9, PlayerPrefs.GetInt("1Cmis"));
        Assert.Equal(3400, PlayerPrefs.GetInt("1gr0"));
        Assert.Equal(5, PlayerPrefs.GetInt("0Cmis"));
        Assert.Equal(201, PlayerPrefs.GetInt("1hpP0"));
        Assert.Equal(3, PlayerPrefs.GetInt("02mJr"));
        Assert.Equal(41, PlayerPrefs.GetInt("11MercD"));
        Assert.Equal(7, PlayerPrefs.GetInt("1muertePlD0"));
        Assert.Equal("1,2,1", PlayerPrefs.GetString("1posP1"));
        Assert.Equal("0101", PlayerPrefs.GetString("0fg3"));
        Assert.False(PlayerPrefs.HasKey("2Cmis"));

        areaPropiedades.cristales = 77;
        // After six seconds the crystal count 77 is expected in the record's third section, which
        // the join above fills from misionParse.
        areaPropiedades.grabarminerales(true);
        Host.Run(6f);
        Assert.Contains("77", BrowserPage.Record.Split(new[] { "&&&" }, System.StringSplitOptions.None)[2]);
        Assert.Equal("logo", Host.LoadedLevel);
    }

    [Fact]
    public void B5_MarkersRetryAndSilenceLeadWhereTheyShould()
    {
        GameObject web = Web();
        // With no signed-in player, 2.1 s brings the welcome text and no level load.
        Host.Run(2.1f);
        Assert.Equal("Bienvenido a Capelord RPG\npara registrarte presiona\nen el boton de              \ndebajo de la flecha", web.GetComponent<logeoGoogle>().textoEx2D.meshText);
        Assert.Equal("", Host.LoadedLevel);

        // The disconnect marker, sent as the logeo reply, leads to the 'desconected' level after
        // one frame.
        web.SendMessage("logeo", "desconected12131353452344314342");
        Host.Step(0.02f);
        Assert.Equal("desconected", Host.LoadedLevel);

        Host.Reset();
        web = Web(false);
        var player = web.GetComponent<webplayer>();
        // A 'retry' reply makes the player send actualizarDataUnity with slot 0's data exactly
        // once, between 4.9 s and 5.1 s. One frame later it moves to 'desconected'.
        player.SendMessage("actualizarDatos", "retry");
        Host.Run(4.9f);
        Assert.Empty(BrowserPage.Calls);
        Host.Run(0.2f);
        Assert.StartsWith("actualizarDataUnity(0&&&", BrowserPage.Calls.Single());
        Host.Step(0.02f);
        Assert.Equal("desconected", Host.LoadedLevel);

        Host.Reset();
        // With Target set to 'nobody', the save started by grabarTotal gets no answer. The test
        // expects the 'desconected' level to appear between 4.9 s and 5.1 s.
        BrowserPage.Target = "nobody";
        web = Web(false);
        player = web.GetComponent<webplayer>();
        player.comenzar = true;
        player.grabarTotal();
        Host.Run(4.9f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal("desconected", Host.LoadedLevel);
    }
}
