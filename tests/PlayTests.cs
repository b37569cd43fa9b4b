using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class AreaDirectorTests : GameTest
{
    inteligeniaNPC npc;
    GameObject mision;

    void Director(System.Action<inteligeniaNPC> set = null, params string[] tags)
    {
        areaPropiedades.posicionActual = new[] { 0, 1, 0 };
        areaPropiedades.vidaPersonajes = new[] { 200, 150, 150, 0 };
        areaPropiedades.bloqueos = new[] { 1, 1, 0, 1 };
        npc = Area(tags);
        npc.areaId = 1;
        mision = npc.transform.Find("Mision").gameObject;
        set?.Invoke(npc);
        npc.gameObject.SetActive(true);
        Host.Step(0.02f);
    }

    [Fact]
    public void D1_EnemiesBySpawnTagHeroesAfterTwoSecondsAndTheBossInStandby()
    {
        areaPropiedades.mision = 3;
        Director(n =>
        {
            n.boss = new GameObject("bossGroup");
            new GameObject("bossSpawn") { tag = "Boss" }.transform.parent = n.boss.transform;
            n.bossactivacion = 3;
        }, "EnemyUbilisk", "EnemyDarkantis", "EnemyObelisk", "EnemyCEntelisk", "mineral", "EnemyRandomWeek");
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, areaPropiedades.tipoUniRand.Take(5));
        Assert.All(npc.posiciones, p => Assert.False(p.renderer.enabled));
        Assert.Single(Alive(mision, "obelisk(Clone)"));
        Assert.Single(Alive(mision, "mineral(Clone)"));
        Assert.Null(inteligeniaNPC.jugadores[0]);
        Host.Run(2.1f);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>(), partner = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        Assert.Equal(("hero0(Clone)", control.player), (hero.name, hero.IA));
        Assert.Equal(("hero1(Clone)", control.NPC), (partner.name, partner.IA));
        Assert.Equal((200, 200), (hero.vida, hero.vidaMax));
        Assert.Equal(hero.transform, partner.lider);
        characters boss = Alive(mision, "boss(Clone)").Single();
        Assert.True(boss.modoStandbye && boss.boss);
        Assert.Equal(5, areaPropiedades.tipoUniRand[6]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, areaPropiedades.tipoUniRand.Take(5));
    }

    [Fact]
    public void D1_SavedLifeAndPositionsComeBackAndFallenEnemiesStayDead()
    {
        PlayerPrefs.SetString("01vidaE", "40,0");
        PlayerPrefs.SetString("01tipoE", "1,0");
        PlayerPrefs.SetString("01posE", "7,0,9T8,0,9");
        Director(null, "EnemyRandomWeek", "EnemyUbilisk");
        characters restored = Alive(mision, "darkantis(Clone)").Single();
        Assert.Equal(40, restored.vida);
        Assert.Equal(new Vector3(7, 0, 9), restored.transform.position);
        Assert.Empty(Alive(mision, "ubilisk(Clone)"));
    }

    [Fact]
    public void D1_TargetsSwitchesExitsCapsSummonsAndSaves()
    {
        Director(null, "EnemyUbilisk", "EnemyDarkantis");
        Host.Run(2.1f);
        characters hero = inteligeniaNPC.jugadores[0].GetComponent<characters>();
        characters partner = inteligeniaNPC.jugadores[1].GetComponent<characters>();
        Assert.All(mision.GetComponentsInChildren(typeof(characters)), e => Assert.Contains(((characters)e).objetivo, new[] { hero.transform, partner.transform }));
        Assert.Equal("3", GameObject.Find("Stickcontrol").guiText.text);

        GameObject Group(int n)
        {
            var g = new GameObject("summons");
            for (int i = 0; i < n; i++) new GameObject("s" + i) { tag = "EnemyObelisk" }.transform.parent = g.transform;
            return g;
        }
        npc.pushMonster(Group(3));
        Assert.Equal(new[] { 0, 1, 2, 2, 2 }, areaPropiedades.tipoUniRand);
        for (int i = 0; i < 5; i++) npc.pushMonster(Group(1));
        Assert.Equal(8, Alive(mision, "obelisk(Clone)").Length);
        npc.pushMonster(Group(1));
        Assert.Equal(8, Alive(mision, "obelisk(Clone)").Length);

        Host.Pause(true);
        Assert.Equal("0,1", PlayerPrefs.GetString("01tipoE"));
        PlayerPrefs.SetString("01tipoE", "");
        Host.Quit();
        Assert.Equal("0,1", PlayerPrefs.GetString("01tipoE"));
        Assert.True(PlayerPrefs.HasKey("0posP1"));

        new GameObject("gui").AddComponent<PopUpControlGUI>();
        Key(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Host.Click("NO");
        Host.Step(0.02f);
        Assert.Equal(1f, Time.timeScale);

        hero.SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Run(2.1f);
        Assert.Equal(1, areaPropiedades.selector);
        Assert.Equal(control.player, partner.IA);
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("0muertePlD0"));
        partner.SendMessage("HacerDamage", new Vector2(1000, 1));
        Host.Run(3.4f);
        Assert.Equal("", Host.LoadedLevel);
        Host.Run(0.2f);
        Assert.Equal("selector", Host.LoadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("0hpP1", -1));
    }
}
