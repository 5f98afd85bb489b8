/*
 * Checks the backpack screen of scene 3 by passing command strings to Run and then reading labels,
 * sprites, button flags and active states by hierarchy path. Each test starts with "load 3" and
 * "wait 1" and then sends Open before pressing any item. The helpers P, Press and Is turn a list
 * code and a slot index into those paths and assertions, so renaming a list or a panel breaks
 * every test through a single string.
 */
using UnityEngine.UI;
using Xunit;

public class BackpackTests : GameTest
{
    /// <summary>
    /// Use presses the details panel's use button, so it acts on whichever item button was pressed
    /// before it in the same sequence.
    /// </summary>
    const string Use = "press BPSID_DP_UseButton", PickUp = "enter Player Supplies", Open = "send GameManager SwitchInventoryPanel";
    /// <summary>
    /// For example, P("CSV", 2) gives "BPI_CSV_Content/BackpackItem_Panel(Clone)#2".
    /// </summary>
    static string P(string list, int i) { return "BPI_" + list + "_Content/BackpackItem_Panel(Clone)#" + i; }
    static string Spr(string p) { return Get<Image>(p).sprite.name; }
    static void Is(string e, string p) { Assert.Equal(e, TextOf(p)); }
    /// <summary>
    /// Presses the slot's ItemButton and then Use in one Run call, so the item is both selected and
    /// used.
    /// </summary>
    void Press(string list, int i) { Run("press " + P(list, i) + "/ItemButton", Use); }

    [Fact]
    public void TheBackpackShowsItsPanelsAndItemsAreUsed()
    {
        // The last step presses consumable slot 0 without Use, so the title and description
        // checked below belong to that item.
        Run("load 3", "wait 1", Open, PickUp, "press ItemPickUpButton", "send Player ObjectPickUpEnd", "wait 6", "press " + P("CSV", 0) + "/ItemButton");
        Assert.NotNull(Find("BPRSV_Content/BackpackResource_Panel(Clone)#8"));
        // Finding the last slot and missing the next one pins the list sizes: three consumables
        // (#0 to #2) and thirteen weapons (#0 to #12).
        Assert.True(Find(P("CSV", 2)) && !Find(P("CSV", 3)) && Find(P("WSV", 12)) && !Find(P("WSV", 13)));
        Assert.True(!Active(P("ASV", 4)) && Active(P("ASV", 5)) && Active(P("ASV", 12)) && !Find(P("ASV", 13)));
        Is("Water Bottle", "BPSID_DP_Title");
        Is("Clean water.", "BPSID_DP_Description");
        Run(Use, "wait 0.1");
        Is("1", P("CSV", 0) + "/C_CountBG/C_CountText");
        Is("100%", "ThirstPercentage");
    }

    [Fact]
    public void UsingAnUnlockedWeaponEquipsItOrTheFists()
    {
        Run("load 3", "wait 1", Open);
        Assert.False(Get<Button>(P("WSV", 5) + "/ItemButton").interactable);
        Run("send Pistol UnlockThisWeapon");
        Press("WSV", 5);
        Is("Pistol", "BPSID_DP_Title");
        Assert.True(Active("FireGun_Butt") && Active("Pistol") && Active(P("WSV", 5) + "/SelectedWeaponCheck") && !Active(P("WSV", 0) + "/SelectedWeaponCheck"));
        Assert.Equal("PistolIcon", Spr("FireGun_Butt"));
        Run("send Knife UnlockThisWeapon");
        Press("WSV", 1);
        Assert.True(Active("MeleeAttack_Butt") && Active("Knife") && !Active("FireGun_Butt") && !Active("Pistol"));
        Assert.Equal("KnifeIcon", Spr("MeleeAttack_Butt"));
        Run("send Punch UnlockThisWeapon");
        Press("WSV", 0);
        Assert.True(Active("Attack_Button") && !Active("MeleeAttack_Butt") && !Active("Knife") && Active(P("WSV", 0) + "/SelectedWeaponCheck"));
    }

    [Fact]
    public void EquippingAThrowableSwapsTheAttackButton()
    {
        Run("load 3", "wait 1", Open, "send Knife UnlockThisWeapon", "send Shuriken UnlockThisWeapon");
        Press("WSV", 1);
        Press("WSV", 10);
        Assert.True(Active("ThrowAttack_Butt") && !Active("MeleeAttack_Butt") && !Active("Attack_Button") && Active("Shuriken") && !Active("Knife"));
        Assert.Equal("ShurikenIcon", Spr("ThrowAttack_Butt"));
    }

    [Fact]
    public void AmmoIsCraftedFromItsResourceAndSpentByShots()
    {
        Run("load 3", "wait 1", Open);
        Press("ASV", 5);
        Is("Pistol Rounds", "BPSID_DP_Title");
        Is("0", P("ASV", 5) + "/A_CountBG/A_CountText");
        // The details panel still shows ammo slot 5 from the earlier Press, so Use here acts on
        // Pistol Rounds after the 5.2 s extraction: the count goes from 0 to 6, and resource slot
        // 2 reads 3.
        Run("enter Player ScrapPile", "send UIController ExtractItem true", "wait 5.2", Use);
        Is("6", P("ASV", 5) + "/A_CountBG/A_CountText");
        Is("3", "BPRSV_Content/BackpackResource_Panel(Clone)#2/BGRQuantity");
        // One WeaponFire, sent 0.1 s after firing starts, spends a single round, so the count
        // drops from 6 to 5.
        Run("send Pistol UnlockThisWeapon", "send GameManager Switch_RangedWeapon", "send GameManager Player_Firing", "wait 0.1", "send Player WeaponFire");
        Is("5", P("ASV", 5) + "/A_CountBG/A_CountText");
    }

    [Fact]
    public void UsingAConsumableTakesOneAndWithNoneLeftWarns()
    {
        Run("load 3", "wait 1", Open);
        Press("CSV", 2);
        Assert.True(Active("MessagePanel"));
        Is("You need more Medkit", "MessageText");
        // The warning is still shown right after the press and is gone 2.1 s later.
        Run("wait 2.1");
        Assert.False(Active("MessagePanel"));
        // The 30 damage and the 10 s wait come before the consumables are used, so the final check
        // reads a full Health_Filler after consumable slot 2 drops to 0.
        Run(PickUp, "press ItemPickUpButton", "send Player ObjectPickUpEnd", "send GameManager PlayerHealthDamage 30", "wait 10");
        Press("CSV", 1);
        Is("1", P("CSV", 1) + "/C_CountBG/C_CountText");
        Press("CSV", 2);
        Is("0", P("CSV", 2) + "/C_CountBG/C_CountText");
        Assert.Equal(1f, Get<Image>("Health_Filler").fillAmount);
    }
}
