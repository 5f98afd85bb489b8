/*
 * Follows the game's scene flow: intro cut scenes on the first run and the splash screen on later
 * runs, the home base cut scene, story level start-up, level completion and failure with their
 * panels and ads, the LevelsUnlocked counter, loading with hints, the restart and menu buttons,
 * and the pause, help and inventory panels that stop time. Scene 1 is the home base and scene 0
 * holds the intro and level select, as the assertions show.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : GameTest
{
    /// <summary>
    /// True while the named camera component is enabled.
    /// </summary>
    static bool On(string cam) => Get<Camera>(cam).enabled;
    /// <summary>
    /// Searches everything the game has printed so far in this test.
    /// </summary>
    bool Printed(string s) => Output.ToString().Contains(s);

    [Fact]
    public void StoryLevelShowsTitleThenHandsOverToThePlayer()
    {
        // At 2 seconds the level title is up and the player camera is still off; by 10 seconds
        // control has passed to the player.
        Run("load 3", "wait 2");
        Assert.True(Active("levelTitle"));
        Assert.False(On("PlayerCamera"));
        Run("wait 8");
        Assert.False(Active("levelTitle"));
        Assert.False(Active("MapUIPanel"));
        Assert.False(Active("FadePanel"));
        Assert.True(On("PlayerCamera"));
        Assert.True(Active("Tutorial_Intro_Panel"));
        // The first five weapons carry their index on PlayerAttackCheck and the other eight on
        // PlayerWeaponScript, and each W_ID must equal its list position.
        var w = Get<GameManager>("GameManager").AllWeapons;
        Assert.Equal(13, w.Count);
        for (int i = 0; i < 13; i++)
            Assert.Equal(i, i < 5 ? w[i].GetComponent<PlayerAttackCheck>().W_ID : w[i].GetComponent<PlayerWeaponScript>().W_ID);
    }

    [Fact]
    public void Level2PlaysEachCutsceneThenGivesControl()
    {
        // At 7.6 seconds the first cut scene and its camera text are playing, while the minimap
        // and the tutorial stay hidden.
        Run("load 2", "wait 7.6");
        Assert.True(Active("IntroCutScene1"));
        Assert.True(Active("CutSceneCamText1"));
        Assert.False(Get<GUIManager>("MiniMapCamera").enabled);
        Assert.False(Active("Tutorial_Intro_Panel"));
        // The black text follows 6 seconds later and the second cut scene replaces the first 3
        // seconds after that. About 12 seconds on, the cut scene root is gone, control is given
        // and fog is off.
        Run("wait 6");
        Assert.True(Active("CutSceneBlackText1"));
        Run("wait 3");
        Assert.True(Active("IntroCutScene2"));
        Assert.False(Active("IntroCutScene1"));
        Run("wait 12");
        Assert.False(Active("CutScenes_Jalvebex"));
        Assert.True(On("PlayerCamera"));
        Assert.True(Active("Tutorial_Intro_Panel"));
        Assert.True(Get<GUIManager>("MiniMapCamera").enabled);
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void IntroPlaysCutScenesOnceThenSplashOnLaterRuns()
    {
        // With no load command the test starts in the scene the host opens first, where a first
        // run plays the intro cut scenes.
        Run("wait 1.5");
        Assert.True(Active("BGMusic"));
        Assert.True(Active("CutSceneBlackBars"));
        Assert.True(On("CutSceneCam1"));
        Assert.True(Get<GameManager>("GameManager").TweenObject.enabled);
        // At about 3 seconds the lightning light is on.
        Run("wait 1.55");
        Assert.True(Get<Light>("DLightning").enabled);
        Run("send UIController StartCutScene2", "wait 3");
        Assert.True(On("CutSceneCam2"));
        Assert.False(Active("Player"));
        // After the cut scenes an interstitial tagged 1 is printed, FirstTimeCutScene is saved as
        // false and scene 1 is loaded.
        Run("wait 30");
        Assert.True(Printed("[ad] interstitial 1"));
        Assert.False(PlayerPrefsX.GetBool("FirstTimeCutScene", true));
        Assert.Equal(1, Application.loadedLevel);
        // A restart reads the saved flag back, so the splash, loading and logo appear instead of
        // the cut scenes, and scene 1 is still reached.
        Restart();
        Run("wait 5");
        Assert.True(Active("SplashImage"));
        Assert.False(Active("CutSceneBlackBars"));
        Run("wait 3");
        Assert.True(Active("LoadingObject"));
        Run("wait 14");
        Assert.True(Active("LogoImage"));
        Run("wait 16");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void HomeBaseCutSceneOnceThenEndUnlocksTheFirstStoryLevel()
    {
        // The first home base visit plays its cut scene through its own camera, and StoryLevel2 is
        // still locked.
        Run("load 1", "wait 4.1");
        Assert.True(Active("HBCutSceneHolder"));
        Assert.True(On("HBCutSceneCam"));
        Assert.False(On("PlayerCamera"));
        Assert.False(Get<Button>("StoryLevel2").interactable);
        // After the cut scene the map panel and the first upgrade collider stay off until home
        // base play is ended.
        Run("wait 34");
        Assert.False(Active("HBCutSceneHolder"));
        Run("wait 7");
        Assert.False(Active("MapUIPanel"));
        Assert.False(Get<Collider>("UpgradeCollider_1").enabled);
        // Ending home base play saves FirstTimeHomeBase as false, sets LevelsUnlocked to 1, shows
        // the map and game UI, makes StoryLevel2 pressable and enables the upgrade collider.
        Run("send UIController EndHomeBaseGamePlay", "wait 4.1");
        Assert.False(PlayerPrefsX.GetBool("FirstTimeHomeBase", true));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Active("MapUIPanel"));
        Assert.True(Active("InGameUI"));
        Assert.True(Get<Button>("StoryLevel2").interactable);
        Assert.True(Get<Collider>("UpgradeCollider_1").enabled);
    }

    [Fact]
    public void LevelFailedShowsPanelThenAd()
    {
        // With argument 1 the failed panel appears between 0.9 and 1.1 seconds, while the argument
        // 0 used in other tests shows it within 0.1 seconds. An interstitial tagged 5 follows
        // about a second later.
        Run("load 3", "wait 7", "send GameManager LevelFailed_Direct 1", "wait 0.9");
        Assert.False(Active("LevelFailedPanel"));
        Run("wait 0.2");
        Assert.True(Active("LevelFailedPanel"));
        Assert.False(Active("InGameUI"));
        Run("wait 1");
        Assert.True(Printed("[ad] interstitial 5"));
    }

    // LevelsUnlocked is never lowered by completing an earlier level or the home base.
    [Fact]
    public void LevelUnlockOnlyGoesUp()
    {
        // Completing level 4 sets the counter to 4, and it must stay at 4 after level 3 is
        // completed and home base play is ended.
        Run("load 4", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 0.1");
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Get<Button>("StoryLevel4").interactable);
        Run("load 3", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 0.1", "load 1", "wait 7", "send UIController EndHomeBaseGamePlay");
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Get<Button>("StoryLevel4").interactable);
    }

    [Fact]
    public void NextLevelShowsHintsThenLevelSelect()
    {
        // Next shows the loading screen with an empty hint at first, then a hint from the hints
        // list, and about 11 seconds in, level select in scene 0.
        Run("load 3", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 0.1", "press LevelCompletePanel/NextButton", "wait 1.1");
        Assert.True(Active("loading"));
        Assert.Equal("", TextOf("hint_text"));
        Run("wait 3");
        Assert.Contains(TextOf("hint_text"), Get<hintLoading>("hints").hints);
        Run("wait 7");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Active("LevelSelectPanel"));
    }

    [Fact]
    public void AfterLastLevelNextGoesToIntroWithoutLevelSelect()
    {
        // From the last level, Next is still in scene 8 at 8.9 seconds and in scene 0 by 9.1
        // seconds, and the level select panel stays closed.
        Run("load 8", "wait 7", "send GameManager LevelComplete_Direct 0", "wait 0.1", "press LevelCompletePanel/NextButton", "wait 8.9");
        Assert.Equal(8, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Active("LevelSelectPanel"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMainMenuLoadsHomeBase()
    {
        // Restart reloads scene 3, so the 5 cash added before failing no longer shows.
        Run("load 3", "wait 7", "send GameManager AddCash 5", "send GameManager LevelFailed_Direct 0", "wait 0.1", "press LevelFailedPanel/RestartButton", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("0$", TextOf("cash_text_UI"));
        Assert.False(Active("LevelFailedPanel"));
        // From the failed panel, the main menu button loads scene 1.
        Run("wait 7", "send GameManager LevelFailed_Direct 0", "wait 0.1", "press LevelFailedPanel/MainMenuButton", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PauseHelpAndInventoryStopAndResumeTime()
    {
        // Pausing sets time scale to 0, hides the controls and the minimap and locks player input,
        // and Resume undoes each of these.
        Run("load 3", "wait 7", "press PauseButton");
        Assert.True(Active("PausePanel"));
        Assert.False(Active("controls"));
        Assert.False(Get<GUIManager>("MiniMapCamera").enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<vThirdPersonInput>("Player").lockInput);
        Run("press ResumeButton");
        Assert.False(Active("PausePanel"));
        Assert.True(Active("controls"));
        Assert.True(Get<GUIManager>("MiniMapCamera").enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<vThirdPersonInput>("Player").lockInput);
        // Help and the inventory also hold time scale at 0 while open and set it back to 1 when
        // closed; the inventory button opens and closes its panel.
        Run("send UIController OpenHelpInfo");
        Assert.True(Active("HelpPanel"));
        Assert.Equal(0f, Time.timeScale);
        Run("press CloseHelpButton");
        Assert.False(Active("HelpPanel"));
        Assert.Equal(1f, Time.timeScale);
        Run("press InventoryButton");
        Assert.True(Active("InventoryPanel"));
        Assert.Equal(0f, Time.timeScale);
        Run("press InventoryButton");
        Assert.False(Active("InventoryPanel"));
        Assert.Equal(1f, Time.timeScale);
        Run("send GameManager SwitchInventoryPanel");
        Assert.True(Active("BP_Inventory"));
        // After PauseGame 0 the top-down controller ignores left-stick input.
        Run("send GameManager PauseGame 0");
        Assert.False(Get<vTopDownController>("Player").receiveLeftStickInput);
    }
}
