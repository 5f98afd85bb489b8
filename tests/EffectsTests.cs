/*
 * Exercises effect and input features: the sniper section with its health bar and failure, the
 * lightning flashes and sound, screenshots taken with the K key and their saved counter, and
 * hidden prop meshes with the trigger that removes the van. Each test drives the host with
 * commands and checks components found by path.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    [Fact]
    public void SniperFailsOnlyOnTheHitAfterEmptyAndOnce()
    {
        // In level 5, after the intro wait, the fade panel is still up and the player camera is
        // off until the sniper part is started.
        Run("load 5", "wait 7");
        Assert.True(Active("FadePanel"));
        Assert.False(Get<Camera>("PlayerCamera").enabled);
        Run("send GameManager InitiateSniperLevel");
        Assert.True(Active("SniperUI") && Active("SniperObject"));
        Assert.False(Active("Player") || Active("InGameUI"));
        // 0.3 + 0.5 leaves 0.2 of the bar.
        Run("send GameManager SniperHealthDamage 0.3", "send GameManager SniperHealthDamage 0.5");
        Assert.Equal(0.2f, Get<UnityEngine.UI.Image>("SniperHealthFiller").fillAmount, 3);
        // This hit takes the bar to 0 without failing the level; failure comes only from a hit
        // that lands while the bar is already empty.
        Run("send GameManager SniperHealthDamage 0.5", "wait 1");
        Assert.Equal(0f, Get<UnityEngine.UI.Image>("SniperHealthFiller").fillAmount);
        Assert.True(Active("SniperUI"));
        Assert.False(Active("LevelFailedPanel"));
        // Two more hits at zero show the failed panel and hide the sniper UI.
        Run("send GameManager SniperHealthDamage 0.5", "send GameManager SniperHealthDamage 0.5", "wait 1");
        Assert.True(Active("LevelFailedPanel"));
        Assert.False(Active("SniperUI"));
        // The failed panel sets time scale to 0, so the clock text does not change over 2 seconds.
        string clock = TextOf("TimeText");
        Run("wait 2");
        Assert.Equal(clock, TextOf("TimeText"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LightningFlashesUntilStopped()
    {
        // One second after starting, the light is between flashes while the lightning sound plays;
        // by about 3 seconds it is on again.
        Run("load 3", "wait 7", "send Lightning StartLightningEffect", "wait 1");
        Light flash = Get<Light>("DLightning");
        Assert.False(flash.enabled);
        Assert.True(Get<AudioSource>("Lightning").isPlaying);
        Run("wait 2.05");
        Assert.True(flash.enabled);
        // Stopping turns the light off at once, and over the next 5 seconds no flash or sound
        // follows.
        Run("send Lightning StopLightningEffect");
        Assert.False(flash.enabled);
        Run("wait 5");
        Assert.False(flash.enabled);
        Assert.False(Get<AudioSource>("Lightning").isPlaying);
    }

    [Fact]
    public void ScreenshotsOnKKeepTheirNumberAcrossRuns()
    {
        // Screenshots are written relative to the working directory, so it is moved into the save
        // folder and put back in the finally block.
        string folder = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Application.persistentDataPath);
        try
        {
            // Two presses write Screenshot1 and Screenshot2 and leave the saved counter at 3, the
            // next number to use.
            Run("key K", "key K");
            Assert.Contains("[screenshot] Screenshot1.png", Output.ToString());
            Assert.Contains("[screenshot] Screenshot2.png", Output.ToString());
            Assert.True(File.Exists("Screenshot2.png"));
            Assert.Equal(3, PlayerPrefs.GetInt("Screenshot"));
            // The counter is read back after a restart, so the next press writes Screenshot3 and
            // not Screenshot1.
            Restart();
            Run("key K");
            Assert.True(File.Exists("Screenshot3.png"));
            Assert.DoesNotContain("Screenshot4", Output.ToString());
        }
        finally
        {
            Directory.SetCurrentDirectory(folder);
        }
    }

    [Fact]
    public void MeshesHiddenAndOnlyTheVanDestroyed()
    {
        // By 0.1 seconds after load, every mesh renderer under Props is disabled.
        Run("load 3", "wait 0.1");
        foreach (MeshRenderer r in Find("Props").GetComponentsInChildren<MeshRenderer>()) Assert.False(r.enabled);
        // The player entering leaves the trigger's collider enabled; only the van entering
        // destroys the van and disables the collider.
        Run("enter Player VanDestroyer");
        Assert.True(Get<Collider>("VanDestroyer").enabled);
        Run("enter Van VanDestroyer", "wait 0.1");
        Assert.Null(Find("Van"));
        Assert.False(Get<Collider>("VanDestroyer").enabled);
    }
}
