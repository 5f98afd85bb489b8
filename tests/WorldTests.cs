/*
 * Covers world interactions driven by triggers and GameManager messages: blocked-area notices,
 * movement locks and swimming, carrying a crate, conversations, picking, entering and driving a
 * car, timed extraction from a scrap pile, and felling trees or breaking rocks with melee tools.
 * Assertions read UI texts, active flags and the player's animator.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Whether the button at the path can be pressed.
    /// </summary>
    static bool On(string p) { return Get<Button>(p).interactable; }
    /// <summary>
    /// Asserts that the text at the path equals the expected string.
    /// </summary>
    static void Is(string e, string p) { Assert.Equal(e, TextOf(p)); }
    static string Res(int i) { return TextOf("BPRSV_Content/BackpackResource_Panel(Clone)#" + i + "/BGRQuantity"); }
    static Animator Anim() { return Get<Animator>("Player"); }
    /// <summary>
    /// True while the base layer is in the Free Movement state, that is, no attack animation has
    /// started.
    /// </summary>
    static bool Idle() { return Anim().GetCurrentAnimatorStateInfo(0).IsName("Free Movement"); }

    [Fact]
    public void MovementHelpersWalkLockAnimateSwimAndShowBlockedAreas()
    {
        // Touching a blocked area shows its name, and leaving hides the notice and clears the
        // text.
        Run("load 3", "wait 1", "touch Player BlockedArea");
        Assert.True(Active("blockedAreaText"));
        Is("BlockedArea", "blockedAreaText/Text");
        Run("untouch Player BlockedArea");
        Assert.False(Active("blockedAreaText"));
        Is("", "blockedAreaText/Text");
        // These turn on walk-only and the movement lock on the controller, and set SpecialActionID
        // to 3.
        Run("send GameManager WalkRun", "send GameManager LockUnlockPlayerMovement true", "send GameManager PlayPlayerAnimation 3");
        vTopDownController c = Get<vTopDownController>("Player");
        Assert.True(c.isWalkOnly && c.LockMovement);
        Assert.Equal(3, Anim().GetInteger("SpecialActionID"));
        // Half a second in water sets Swim to 1, and a melee attack started while swimming leaves
        // the player idle.
        Run("touch Player Water", "wait 0.5");
        Assert.Equal(1f, Anim().GetFloat("Swim"));
        Run("send GameManager Switch_MeleeWeapon", "send GameManager MeleeAttackStart");
        Assert.True(Idle());
        Run("untouch Player Water", "wait 0.5");
        Assert.Equal(0f, Anim().GetFloat("Swim"));
    }

    [Fact]
    public void ACarriedCrateBlocksAttacksUntilDropped()
    {
        // While a crate picked up in the special attack zone is carried, neither firing nor a
        // melee attack leaves the idle state, and the crate is parented to the player with its
        // collider off.
        Run("load 3", "wait 1", "send Pistol UnlockThisWeapon", "send GameManager Switch_RangedWeapon", "enter Crate SpecialAttackZone",
            "send Player DynamicActionButton", "send GameManager Player_Firing", "send GameManager Switch_MeleeWeapon", "send GameManager MeleeAttackStart");
        Assert.True(Find("Player/Crate") && !Get<Collider>("Crate").enabled && Idle());
        // The same action button drops the crate, unparents it and turns its collider back on.
        Run("send Player DynamicActionButton");
        Assert.True(!Find("Player/Crate") && Get<Collider>("Crate").enabled);
    }

    [Fact]
    public void AConversationShowsItsLinesInTurnThenCloses()
    {
        // Each update shows the next line, and completing clears the text and disables the area so
        // it cannot start again.
        Run("load 3", "wait 1", "enter Player ConversationArea", "send GameManager ConversationUpdate");
        Is("Over here! Keep your voice down.", "ConversationText");
        Run("send GameManager ConversationUpdate");
        Is("They took the bridge this morning.", "ConversationText");
        Run("send GameManager ConversationComplete");
        Is("", "ConversationText");
        Assert.False(Get<Collider>("ConversationArea").enabled);
    }

    [Fact]
    public void ALockedCarIsPickedEnteredDrivenAndLeft()
    {
        // Without lock picks, pressing the pick button leaves the door button shown but disabled
        // and the pick button still up.
        Run("load 3", "wait 1", "enter Car CarStop", "wait 0.1", "press LockPick_UI");
        Assert.True(Active("EnterCarDoor_UI") && !On("EnterCarDoor_UI") && Active("LockPick_UI"));
        // 2 picks minus the one used leaves 1, the door button becomes pressable and the pick
        // button hides.
        Run("send GameManager AddLockPick 2", "press LockPick_UI");
        Assert.True(On("EnterCarDoor_UI") && !Active("LockPick_UI"));
        Is("1", "lockPick_Count_UI");
        // Entering hides the player and switches to the car camera and vehicle controls; the drive
        // input button toggles between steering and button controls, and exiting brings back the
        // player, its camera and controls.
        Run("press EnterCarDoor_UI", "wait 0.1");
        Assert.True(!Active("Player") && Get<Camera>("CarCamera").enabled && Active("vehicleControls") && Active("ExitCarDoor_UI") && !Active("controls"));
        Run("press ChangeDriveInputButton");
        Assert.True(!Active("steerUI_Car") && Active("buttonUI_Car"));
        Run("press ChangeDriveInputButton");
        Assert.True(Active("steerUI_Car") && !Active("buttonUI_Car"));
        Run("press ExitCarDoor_UI");
        Assert.True(Active("Player") && Get<Camera>("PlayerCamera").enabled && Active("controls"));
        // Leaving the stop area hides the door button.
        Run("leave Car CarStop");
        Assert.False(Active("EnterCarDoor_UI"));
    }

    [Fact]
    public void HoldingExtractionFillsTheBarAndCollectsOnce()
    {
        // After 2 seconds of holding the bar is at 0.4, so a full extraction takes about 5
        // seconds.
        Run("load 3", "wait 1", "enter Player ScrapPile", "send UIController ExtractItem true", "wait 2");
        Assert.True(Active("LoadingPanel"));
        Assert.Equal(0.4f, Get<Image>("LoadingBar").fillAmount, 2);
        // By 5.2 seconds resources 2, 4 and 8 have been added and the panel and button are hidden.
        // 2.1 seconds later the pile is still shown but its collider is off, so entering again
        // offers no extraction.
        Run("wait 3.2");
        Assert.Equal(new[] { "4", "4", "2" }, new[] { Res(2), Res(4), Res(8) });
        Assert.True(!Active("LoadingPanel") && !Active("ItemExtractionButton"));
        Run("wait 2.1");
        Assert.True(Active("ScrapPile") && !Get<Collider>("ScrapPile").enabled);
        Run("enter Player ScrapPile");
        Assert.False(Active("ItemExtractionButton"));
    }

    [Fact]
    public void AnExtractionReleasedEarlyStartsOver()
    {
        // Releasing at 4 seconds, before the 5 needed, hides the panel and gives nothing, and
        // holding again starts from 0 to reach 0.4 after 2 seconds.
        Run("load 3", "wait 1", "enter Player ScrapPile", "send UIController ExtractItem true", "wait 4", "send UIController ExtractItem false");
        Assert.False(Active("LoadingPanel"));
        Run("send UIController ExtractItem true", "wait 2");
        Assert.Equal(0.4f, Get<Image>("LoadingBar").fillAmount, 2);
        Assert.Equal("0", Res(2));
    }

    [Fact]
    public void TheAxeFellsTheTree()
    {
        Run("load 3", "wait 1");
        // Three axe hits make the tree fall with a rigidbody, show its collected object and hide
        // its marker; 2.1 seconds later it is gone and resource 0 holds 10.
        Swing("Axe");
        Hit("Axe", "Tree", 3);
        Assert.True(Get<Rigidbody>("Tree") && Active("Tree_Collected") && !Active("Tree_Marker"));
        Run("wait 2.1");
        Assert.False(Active("Tree"));
        Assert.Equal("10", Res(0));
    }

    [Fact]
    public void APickAxeBreaksTheRockButDoesNothingToATree()
    {
        Run("load 3", "wait 1");
        // Four pick-axe hits leave the tree standing, while three break the rock for 6 of resource
        // 1 and 3 of resource 7.
        Swing("PickAxe");
        Hit("PickAxe", "Tree", 4);
        Hit("PickAxe", "Rock", 3);
        Run("wait 2.1");
        Assert.True(Active("Tree") && Active("Tree_Marker") && !Active("Rock"));
        Assert.Equal(new[] { "0", "6", "3" }, new[] { Res(0), Res(1), Res(7) });
    }
}
