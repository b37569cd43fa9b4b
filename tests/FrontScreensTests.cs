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
}
