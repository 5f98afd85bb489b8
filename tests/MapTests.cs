/*
 * Covers the world map: travel to story levels and the home base by walking or fast travel, the
 * credits and link buttons, replaying the intro cut scene, and the character select cages that
 * open with progress. Travel runs as a timer on the map, and only a later press on the reached
 * location loads its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Build index of the active scene, used to check which scene a button press loaded.
    /// </summary>
    static int Scene() { return SceneManager.GetActiveScene().buildIndex; }

    [Fact]
    public void WalkAndFastTravelAcrossTheMap()
    {
        // After level 3 is completed and restarted, StoryLevel4 can be chosen but StoryLevel5 is
        // locked, and pressing a locked button only prints a message.
        Run("load 3", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 1.1", "press LevelCompletePanel/RestartButton", "wait 7", "press MapButton", "press StoryLevel5");
        Assert.Contains("StoryLevel5 is not interactable", Output.ToString());
        Assert.False(Active("LevelDetailPanelRoot"));
        Run("press StoryLevel4");
        Assert.Equal("Level 4", TextOf("LevelTitle"));
        // The walk time is shown as mm:ss and reused in the confirmation text.
        Assert.Equal("Wait For 00:40", TextOf("LevelTravelTime"));
        Run("press WalkButton");
        Assert.True(Active("LDP_ConfirmationPanel"));
        Assert.Equal("Are you sure you want to walk to your destination in 00:40 ?", TextOf("LDP_CP_Text"));
        Run("press NoButton");
        Assert.False(Active("LDP_ConfirmationPanel"));
        Assert.True(Active("LDP_ButtonsPanel"));
        // Confirming the walk prints an interstitial; 1.1 seconds later the timer reads 00:38, and
        // other map buttons stay disabled until it ends.
        Run("press WalkButton", "press YesButton", "wait 1.1");
        Assert.Contains("[ad] interstitial MapLevelSelect", Output.ToString());
        Assert.Equal("00:38", TextOf("PA_TravelTimeText"));
        Assert.False(Get<Button>("StoryLevel2").interactable);
        Assert.False(Get<Button>("MapUICloseButton").interactable);
        // Once the 40 seconds are over, the avatar sits on the level's button, and pressing it
        // loads scene 4 with the city environment.
        Run("wait 39");
        Assert.False(Active("PA_TravelTimePanel"));
        Assert.True(Get<Button>("StoryLevel2").interactable);
        Assert.Equal(Find("StoryLevel4").transform.localPosition, Find("PlayerAvatar").transform.localPosition);
        Run("press StoryLevel4", "wait 0.1");
        Assert.Equal(4, Scene());
        Assert.True(Active("Env_City"));
        Assert.False(Active("Env_HomeBase"));

        // Fast travel to the home base prints a rewarded video and runs a timer of under 3 seconds
        // instead of the walk time.
        Run("wait 7", "press MapButton", "press HomeBaseButton", "press FastTravelButton", "press YesButton", "wait 1.1");
        Assert.Contains("[ad] rewarded video", Output.ToString());
        Assert.True(Active("PA_TravelTimePanel"));
        Run("wait 2");
        Assert.False(Active("PA_TravelTimePanel"));
        // Pressing the home base after arriving loads scene 1 with only its own environment
        // active.
        Run("press HomeBaseButton", "wait 0.1");
        Assert.Equal(1, Scene());
        Assert.True(Active("Env_HomeBase"));
        Assert.False(Active("Env_City"));
    }

    [Fact]
    public void PressingThePlayersLocationLoadsItAndMapLinksWork()
    {
        // The credits button opens and closes its panel, and the three link buttons each print the
        // address they open, in order.
        Run("load 3", "wait 7", "press MapButton", "press CreditsButton");
        Assert.True(Active("CreditsPanel"));
        Run("press CreditsButton", "press RateUsButton", "press MoreAppsButton", "press PrivacyPolicyButton");
        Assert.False(Active("CreditsPanel"));
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=YOUR_APP_ID\n[url] https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID\n[url] http://studio.example/privacy.html",
            Output.ToString().Replace("\r", ""));
        // From level 3 the home base button loads scene 1 directly, with no detail panel.
        Run("press HomeBaseButton", "wait 0.1");
        Assert.False(Active("LevelDetailPanelRoot"));
        Assert.Equal(1, Scene());
        GameObject gm = Find("GameManager");
        // Pressing it again while already there only closes the map without reloading, so the same
        // GameManager object is still alive.
        Run("wait 1", "press HomeBaseButton", "wait 0.1");
        Assert.False(Active("MapUIPanel"));
        Assert.True(gm);
        SurvivalStatusManager ssm = SurvivalStatusManager.UniversalInstance;
        // Replaying the cut scene sets FirstTimeCutScene back to 1, loads scene 0 and brings a new
        // SurvivalStatusManager instance.
        Run("send GameManager SwitchMapPanel", "press ReplayCutSceneButton", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeCutScene"));
        Assert.Equal(0, Scene());
        Assert.NotSame(ssm, SurvivalStatusManager.UniversalInstance);
        Assert.True(SurvivalStatusManager.UniversalInstance);
    }

    [Fact]
    public void CharacterSelectOpensCagesByProgressAndShowsTheChosenMesh()
    {
        // 11.02 seconds after Next, level select is up. Character A's cage opens between 0.4 and
        // 0.6 seconds later and B's within about 2 more seconds, while C's stays closed after this
        // progress.
        Run("load 3", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 1.1", "press LevelCompletePanel/NextButton", "wait 11.02");
        Assert.Equal(0, Scene());
        Assert.True(Active("LevelSelectPanel"));
        Run("wait 0.4");
        Assert.False(Get<BoxCollider>("_CharacterA").enabled);
        Run("wait 0.2");
        Assert.True(Get<BoxCollider>("_CharacterA").enabled);
        Assert.True(Get<TweenPosition>("CageA").enabled);
        Assert.False(Get<BoxCollider>("_CharacterB").enabled);
        Run("wait 2");
        Assert.True(Get<BoxCollider>("_CharacterB").enabled);
        Assert.False(Get<BoxCollider>("_CharacterC").enabled);
        Assert.NotEqual(Vector3.zero, Find("CageB").transform.localPosition);
        Assert.Equal(Vector3.zero, Find("CageC").transform.localPosition);
        // After both clicks the selected index is 1 and only B's glow is on.
        Run("click 496 360", "click 784 360");
        Assert.Equal(1, CharacterSelect.SelectedCharacterIndex);
        Assert.True(Active("CharacterB_Glow"));
        Assert.False(Active("CharacterA_Glow") || Active("CharacterC_Glow") || Active("CharacterD_Glow"));
        // The next loaded level shows only the selected character's mesh and hair.
        Run("load 4", "wait 0.1");
        Assert.True(Active("CharacterMesh_B") && Active("CharacterHair_B"));
        Assert.False(Active("CharacterMesh_A") || Active("CharacterHair_A") || Active("CharacterMesh_C"));
    }
}
