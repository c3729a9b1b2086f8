/*
 * Tests the welcome scene through the Game base class. Start loads the scene, optionally with a
 * saved setting such as Volum=0.4. Run feeds scripted clicks, waits, key presses and show
 * commands. Get fetches a component from a named object. Each test then checks the scene name,
 * components, the scene graph or the printed text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WelcomeTests : Game
{
    [Fact]
    public void StartShowsTheWelcomeScreenWithTheSavedVolumeTheBannerAndThePromo()
    {
        Start("Volum=0.4");
        Assert.Equal("SniperWelcome", Engine.sceneName);
        Assert.Equal(0.4f, Get<UIButtonSound>("BExit").volume);
        Assert.Contains("banner shown\npromo interstitial shown", output.ToString());
    }

    [Fact]
    public void BackFromTheMenuTheWelcomeScreenShowsNoPromo()
    {
        Start();
        string back = Run("click BPlay", "wait 0.1", "click BBack", "wait 0.1");
        Assert.Equal("SniperWelcome", Engine.sceneName);
        Assert.DoesNotContain("promo", back);
    }

    [Fact]
    public void MusicPlaysAtTheSavedVolumeAndOutlivesSceneLoadsWhileASecondCopyStaysSilent()
    {
        Start("Volum=0.3");
        var music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Assert.Equal(0.3f, music.volume);
        Run("click BPlay", "wait 0.1");
        // Assert.Same checks that the Music source survives the scene load as the same object, not
        // a new one.
        Assert.Same(music, Get<AudioSource>("Music"));
        Run("click BBack", "wait 0.1");
        var copies = GameObject.FindGameObjectsWithTag("Music");
        // Back on the welcome scene there are two Music objects: the first found must be the
        // original, and the second must stay silent.
        Assert.Equal(2, copies.Length);
        Assert.Same(music.gameObject, copies[0]);
        Assert.False(copies[1].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BMoreShowsTheMoreAppsPage()
    {
        Start();
        Assert.Contains("more apps page shown", Run("click BMore", "wait 0"));
    }

    [Fact]
    public void ExitOpensOnePanelWithAnAdCancelClosesItEscapeReopensItAndQuitQuits()
    {
        Start();
        Assert.Contains("interstitial shown", Run("click BExit", "wait 0.1"));
        // The exit panel's BCancel button sits two levels below the Camera object.
        Assert.Equal("Camera", GameObject.Find("BCancel").transform.parent.parent.name);
        // A second BExit click must not open another panel, so the text from show names BCancel
        // only once.
        Assert.Single(Regex.Matches(Run("click BExit", "show"), "BCancel button"));
        Run("click BCancel", "wait 0.1");
        Assert.Null(GameObject.Find("BCancel"));
        Run("key Escape");
        Assert.NotNull(GameObject.Find("BCancel"));
        Assert.Contains("quit", Run("click BQuit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AnExitAdThatFailedToLoadOfflineShowsOnceBackOnline()
    {
        GoogleMobileAdsPlugin.ShowInterAd(); // uses up an ad an earlier test left loaded
        GoogleMobileAdsPlugin.offline = true;
        Start();
        Assert.DoesNotContain("interstitial shown", Run("click BExit", "wait 0.1"));
        GoogleMobileAdsPlugin.offline = false;
        // No second click is made: going back online and waiting must bring the interstitial up on
        // its own.
        Assert.Contains("interstitial shown", Run("wait 0.1"));
    }
}
