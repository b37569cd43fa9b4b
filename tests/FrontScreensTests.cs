using System.Linq;
using UnityEngine;
using Xunit;

public class FrontScreensTests : GameTest
{
    [Theory]
    [InlineData("Spanish", SystemLanguage.Spanish)]
    [InlineData("English", SystemLanguage.English)]
    public void A1_LanguageButtonSetsLanguageAndLoadsLogo(string id, SystemLanguage expected)
    {
        MainCamera();
        var screen = new GameObject("LanguageSelector");
        screen.AddComponent<LanguageSelector>();
        var button = new GameObject(id);
        button.transform.parent = screen.transform;
        button.transform.position = new Vector3(0, 0, 10);
        button.AddComponent<BoxCollider>();
        button.AddComponent<OnMouseEvents>().id = id;
        LanguageControl.SetLanguage(expected == SystemLanguage.English ? SystemLanguage.Spanish : SystemLanguage.English);

        ClickAt(button);

        Assert.Equal(expected, LanguageControl.language);
        Assert.Equal("logo", Host.LoadedLevel);
    }

    [Fact]
    public void A2_LogoFadesPlaysItsSoundAndLoadsSplash()
    {
        var root = Make("Logo");
        var control = root.AddComponent<LogoControl>();
        control.fade = Make("fade", root);
        control.logo = Make("logo", root);
        foreach (GameObject g in new[] { control.fade, control.logo }) { WithRenderer(g); g.AddComponent<FadeControl>(); }
        root.SetActive(true);

        Host.Run(4f);
        Assert.Equal("", Host.LoadedLevel);
        Assert.True(root.GetComponent<AudioSource>().isPlaying);
        Host.Run(1f);
        Assert.Equal("Splash", Host.LoadedLevel);
    }
}

public class IntroAndPassThroughTests : GameTest
{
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
        camara.posiciones = Enumerable.Range(0, 7).Select(i => Make("p" + i, root).transform).ToArray();
        var book = Make("libro", root);
        var libro = book.AddComponent<Animation>();
        book.AddComponent<libroScript>().animacion = Clip(libro, "open");
        var hojas = Make("hojas", root);
        WithRenderer(hojas, 2);
        hojas.AddComponent<libroHojas>().hojas = Enumerable.Range(0, 6).Select(i => new Texture2D(1, 1) { name = "hoja" + i }).ToArray();
        var musica = Make("musica", root).AddComponent<musica>();
        musica.posicion = root.transform;
        musica.musicas = new[] { new AudioClip { name = "m0", length = 100 }, new AudioClip { name = "m1", length = 100 }, new AudioClip { name = "m2", length = 100 } };
        var particles = Make("particles", root).AddComponent<particles2D>();
        Make("spawn", particles.gameObject).transform.localPosition = new Vector3(10, 0, 0);
        var bat = new GameObject("bat");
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
        Assert.Equal(11, particles.transform.childCount);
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
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }
}

public class IntroSkipTests : GameTest
{
    [Fact]
    public void A3_AButtonPressSkipsTheIntro()
    {
        var root = Make("Intro");
        root.AddComponent<intro>().dialogos = Label("dialogos").gameObject;
        root.SetActive(true);
        root.SendMessage("OnButton", Make("skip", root).AddComponent<OnMouseEvents>());
        Host.Step(0.02f);
        Assert.Equal("plugin", Host.LoadedLevel);
    }
}
