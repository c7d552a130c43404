/*
 * Checks the title menu by loading TitleScreen in the constructor, which xUnit runs before each
 * test, then pressing keys and reading label alphas, the fade image, music volume and scene name.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class TitleScreenTests
{
    /// <summary>
    /// Returns alphas in the order the names are given, so one array compares the whole highlight.
    /// </summary>
    static float[] Alphas(params string[] names) => names.Select(name => Get<TMP_Text>(name).color.a).ToArray();

    public TitleScreenTests()
    {
        Load("TitleScreen");
    }

    [Fact]
    public void UpAndDownMoveTheHighlightClampedAtBothEnds()
    {
        // The order is Start, Quit, Settings: Up at the top keeps Start lit, and three Downs stop
        // at Settings.
        Play("press UpArrow");
        Assert.Equal(new[] { 1f, 0.5f, 0.5f }, Alphas("Start", "Quit", "Settings"));
        Play("press DownArrow", "press DownArrow", "press DownArrow");
        Assert.Equal(new[] { 0.5f, 0.5f, 1f }, Alphas("Start", "Quit", "Settings"));
    }

    [Fact]
    public void ZOnStartFadesScreenAndMusicOutThenLoadsTheRoom()
    {
        // At 1.5 s the fade is nearly opaque and the music nearly silent, yet the scene only
        // changes within another 1.1 s.
        Play("press Z", "wait 1.5");
        Assert.True(Get<Image>("Fade").color.a > 0.95f);
        Assert.True(Get<AudioSource>("BGM").volume < 0.05f);
        Assert.Equal("TitleScreen", Engine.SceneName);
        Play("wait 1.1");
        Assert.Equal("SampleScene", Engine.SceneName);
    }

    [Fact]
    public void ZOnQuitQuitsTheGame()
    {
        Play("press DownArrow", "press Z");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void SettingsOpenInPlaceOfTheTitleInputAndXHandsItBack()
    {
        // The 0.3 s waits pace the presses; three Downs then an Up leave the middle resolution
        // lit.
        Play("press DownArrow", "press DownArrow", "press Z", "wait 0.3");
        Assert.False(Get<TitleScreenController>("Title").enabled);
        Play("press DownArrow", "wait 0.3", "press DownArrow", "wait 0.3", "press DownArrow", "wait 0.3", "press UpArrow");
        Assert.Equal(new[] { 0.25f, 1f, 0.25f }, Alphas("1280x720", "1600x900", "1920x1080"));

        // X closes settings and restores title input, so Up moves from Settings to Quit.
        Play("press X", "press UpArrow");
        Assert.Null(GameObject.Find("SettingsMenu"));
        Assert.Equal(new[] { 0.5f, 1f, 0.5f }, Alphas("Start", "Quit", "Settings"));
    }
}
