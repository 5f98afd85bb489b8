/*
 * Tests survival systems: hunger and thirst draining and the health loss once they reach zero,
 * vitals and backpack contents kept across a scene load and a restart, the day cycle with its
 * icon, clock and light levels, weapon crafting from backpack resources, and home base upgrades
 * paid in resources. Backpack resources are read by their row index in the backpack list.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : GameTest
{
    /// <summary>
    /// Quantity text of the backpack resource row at the given index; rows are cloned panels
    /// addressed with #index.
    /// </summary>
    static string Res(int id) { return TextOf("BPRSV_Content/BackpackResource_Panel(Clone)#" + id + "/BGRQuantity"); }
    /// <summary>
    /// Whether the button at the path can be pressed.
    /// </summary>
    static bool On(string button) { return Get<Button>(button).interactable; }

    /// <summary>
    /// Buys a pick axe, buys and swings an axe, fells the tree with three hits, switches to the
    /// pick axe for three hits on the rock, then waits for both to be collected.
    /// </summary>
    void TreeAndRock()
    {
        BuyMelee("PickAxe");
        Swing("Axe");
        Hit("Axe", "Tree", 3);
        Run("send GameManager Switch_MeleeWeapon");
        Hit("PickAxe", "Rock", 3);
        Run("wait 2.1");
    }

    [Fact]
    public void HungerAndThirstFallStarvingHurtsAndRestoreRefills()
    {
        // At 67 seconds hunger reads 66% and thirst 33%.
        Run("load 3", "wait 67");
        Assert.Equal("66%", TextOf("HungerPercentage"));
        Assert.Equal("33%", TextOf("ThirstPercentage"));
        // Thirst is empty by 117 seconds and health is at 98%, and 12 seconds later it is 97%.
        Run("wait 50");
        Assert.Equal("0%", TextOf("ThirstPercentage"));
        Assert.Equal("98%", TextOf("PlayerHealthValue"));
        Run("wait 12");
        Assert.Equal("97%", TextOf("PlayerHealthValue"));
        // With hunger also empty, health is 90% after 81 more seconds and 80% after 100 more.
        Run("wait 81");
        Assert.Equal("0%", TextOf("HungerPercentage"));
        Assert.Equal("90%", TextOf("PlayerHealthValue"));
        Run("wait 100");
        Assert.Equal("80%", TextOf("PlayerHealthValue"));
        // Restoring sets health, hunger and thirst to full and fills the health bar.
        Run("send GameManager RestorePlayerVitals");
        Assert.Equal("100%", TextOf("PlayerHealthValue"));
        Assert.Equal("100%", TextOf("HungerPercentage"));
        Assert.Equal("100%", TextOf("ThirstPercentage"));
        Assert.Equal(1f, Get<Image>("Health_Filler").fillAmount);
    }

    [Fact]
    public void SaveIsReadBackAfterLoadAndAfterRestart()
    {
        // After 30 damage at 67 seconds, a supplies pickup, 20 more seconds and a load of scene 4,
        // health and hunger still show 70% and 66%.
        Run("load 3", "wait 67", "send GameManager PlayerHealthDamage 30", "enter Player Supplies", "press ItemPickUpButton", "send Player ObjectPickUpEnd",
            "wait 20", "load 4", "wait 0.1");
        Assert.Equal("70%", TextOf("PlayerHealthValue"));
        Assert.Equal("66%", TextOf("HungerPercentage"));
        // After a restart, scene 3 reads the same vitals back, and the backpack holds 2 of the
        // first item and 2 of resource 3.
        Restart();
        Run("load 3", "wait 0.1");
        Assert.Equal("70%", TextOf("PlayerHealthValue"));
        Assert.Equal("66%", TextOf("HungerPercentage"));
        Assert.Equal("33%", TextOf("ThirstPercentage"));
        Assert.Equal("2", TextOf("BPI_CSV_Content/BackpackItem_Panel(Clone)#0/C_CountBG/C_CountText"));
        Assert.Equal("2", Res(3));
    }

    [Fact]
    public void DayPhasesChangeIconLightAndClock()
    {
        // At 7 seconds it is dawn at 06:41; 30 seconds later it is day at 09:42, with the sun at
        // full and the moon off, so 10 seconds move the clock one hour.
        Run("load 3", "wait 7");
        Light sun = Get<Light>("SunLight"), moon = Get<Light>("MoonLight");
        Assert.Equal("DawnIcon", Get<Image>("DayTypeIcon").sprite.name);
        Assert.Equal("06:41", TextOf("TimeText"));
        Assert.Equal(0.23f, sun.intensity, 2);
        Assert.Equal(0.38f, moon.intensity, 2);
        Run("wait 30");
        Assert.Equal("DayIcon", Get<Image>("DayTypeIcon").sprite.name);
        Assert.Equal("09:42", TextOf("TimeText"));
        Assert.Equal(1f, sun.intensity, 2);
        Assert.Equal(0f, moon.intensity, 2);
        // 100 seconds later it is dusk at 19:41, and 30 more bring night at 22:41 with the moon at
        // 0.5 and the sun off. Nine hours later, 90 seconds, dawn returns.
        Run("wait 100");
        Assert.Equal("DuskIcon", Get<Image>("DayTypeIcon").sprite.name);
        Assert.Equal("19:41", TextOf("TimeText"));
        Run("wait 30");
        Assert.Equal("NightIcon", Get<Image>("DayTypeIcon").sprite.name);
        Assert.Equal("22:41", TextOf("TimeText"));
        Assert.Equal(0f, sun.intensity, 2);
        Assert.Equal(0.5f, moon.intensity, 2);
        Run("wait 90");
        Assert.Equal("DawnIcon", Get<Image>("DayTypeIcon").sprite.name);
    }

    [Fact]
    public void CraftingTakesTheRecipeAndOneResourceShortCraftsNothing()
    {
        // Extracting the scrap pile gives 4, 4 and 2 of resources 2, 4 and 8 before the crafting
        // panel opens.
        Run("load 3", "wait 7", "enter Player ScrapPile", "send UIController ExtractItem true", "wait 5.2", "send GameManager OpenWeaponsCraftingPanel");
        Assert.True(Active("WeaponCraftingPanel"));
        // Recipe 5 is one resource short, so pressing it leaves every count as it was, the button
        // pressable, no check mark and its backpack item disabled.
        Run("press CraftingPanel_5/WButton");
        Assert.Equal("4", Res(2));
        Assert.Equal("4", Res(4));
        Assert.Equal("2", Res(8));
        Assert.True(On("CraftingPanel_5/WButton"));
        Assert.False(Active("CraftingPanel_5/UpgradeCheck"));
        Assert.False(On("BPI_WSV_Content/BackpackItem_Panel(Clone)#5/ItemButton"));
        // Recipe 10 takes 2 of resource 2 and all 4 of resource 4, then disables itself, shows its
        // check mark and unlocks the Shuriken.
        Run("press CraftingPanel_10/WButton");
        Assert.Equal("2", Res(2));
        Assert.Equal("0", Res(4));
        Assert.False(On("CraftingPanel_10/WButton"));
        Assert.True(Active("CraftingPanel_10/UpgradeCheck"));
        Assert.True(On("BPI_WSV_Content/BackpackItem_Panel(Clone)#10/ItemButton"));
        Assert.True(Get<PlayerWeaponScript>("Shuriken").isAvailable);
    }

    [Fact]
    public void HomeBaseUpgradeTakesResourcesOnceLevelTwoWaitsAndBuiltLevelsStay()
    {
        // In the home base, the scrap pile plus two rounds of tree and rock, with a reload between
        // them, give 20 of resource 0 and 6 of resource 7.
        Run("load 1", "wait 1", "enter Player ScrapPile", "send UIController ExtractItem true", "wait 5.2");
        TreeAndRock();
        Run("load 1", "wait 1");
        TreeAndRock();
        Run("send GameManager OpenHomeBaseUpgradePanel");
        Assert.Equal("20", Res(0));
        Assert.Equal("6", Res(7));
        Assert.True(On("UpgradeLvl_1"));
        Assert.False(On("UpgradeLvl_2"));
        // Level 2 cannot be bought before level 1. Level 1 shows its building, saves
        // BaseUpgradeLevel 1 and leaves 5 of resource 0 and 2 of resource 1, and the second press
        // takes nothing more.
        Run("press UpgradeLvl_2", "press UpgradeLvl_1", "press UpgradeLvl_1");
        Assert.True(Active("BaseUpgrade_1"));
        Assert.False(Active("BaseUpgrade_2"));
        Assert.Equal("5", Res(0));
        Assert.Equal("2", Res(1));
        Assert.Equal(1, PlayerPrefs.GetInt("BaseUpgradeLevel"));
        // Reopening shows level 1 as built and no longer pressable, and after a restart its
        // building is still there.
        Run("send GameManager OpenHomeBaseUpgradePanel");
        Assert.False(On("UpgradeLvl_1"));
        Assert.True(Active("UpgradeLvl_1_Check"));
        Restart();
        Run("load 1", "wait 0.1");
        Assert.True(Active("BaseUpgrade_1"));
    }
}
