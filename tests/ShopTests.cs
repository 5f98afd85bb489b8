/*
 * Checks shop triggers: entering a shop sets the buy text and button from health, cash and what
 * the player owns, leaving clears them, and pressing Buy takes the price. Prices traced here are
 * 50 for a drink, 20 for a lock pick, 100 for the knife, 25 for throwing knives and 150 for the
 * pistol.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// The current shop prompt text.
    /// </summary>
    string Buy => TextOf("BuyText");
    string Cash => TextOf("cash_text_UI");

    [Fact]
    public void DrinkIsOfferedOnlyWhenHurtAndAffordable()
    {
        // At full health the drink is refused, whatever the cash.
        Run("load 3", "wait 7", "enter Player Shop_Drink");
        Assert.Equal("Health is full !", Buy);
        Assert.False(Get<Button>("BuyButton").interactable);
        Run("leave Player Shop_Drink");
        Assert.Equal("", Buy);
        Assert.False(Active("BuyButton"));
        // After 30 damage and with no cash, the prompt asks for 50.
        Run("send GameManager PlayerHealthDamage 30", "enter Player Shop_Drink");
        Assert.Equal("Need 50 $ to buy", Buy);
        Assert.False(Get<Button>("BuyButton").interactable);
        Run("leave Player Shop_Drink", "send GameManager AddCash 200", "enter Player Shop_Drink");
        Assert.Equal("Buy Drink for 50 $", Buy);
        // 200 - 50 = 150, and the health bar goes from 0.7 to 0.95.
        Run("press BuyButton");
        Assert.Equal("150$", Cash);
        Assert.Equal(0.95f, Get<Image>("Health_Filler").fillAmount, 3);
    }

    [Fact]
    public void LockPickAndMeleeWeaponAreBought()
    {
        // 120 cash covers the 20 lock pick and the 100 knife exactly, leaving 0.
        Run("load 3", "wait 7", "send GameManager AddCash 120", "enter Player Shop_LockPick");
        Assert.Equal("Buy LockPick for 20 $", Buy);
        Run("press BuyButton", "leave Player Shop_LockPick", "enter Player Shop_melee_Knife");
        Assert.Equal("1", TextOf("lockPick_Count_UI"));
        Assert.Equal("Buy for 100 $", Buy);
        // Re-entering after the wait shows the knife as already owned.
        Run("press BuyButton", "leave Player Shop_melee_Knife", "wait 1.1", "enter Player Shop_melee_Knife");
        Assert.Equal("Weapon already have", Buy);
        Assert.Equal("0$", Cash);
        Assert.True(Get<PlayerAttackCheck>("Knife").isAvailable);
    }

    // Full price unlocks, "Rounds Full" refuses, a spent round offers a refill at half price to a
    // player who holds that half.
    [Fact]
    public void GunsAndThrowablesUnlockAtFullPriceAndRefillAtHalf()
    {
        string k = " Player Shop_throwable_ThrowingKnife", p = " Player Shop_ranged_Pistol";
        // 40 - 25 = 15 after unlocking the throwing knives, and with every round left the refill
        // is refused.
        Run("load 3", "wait 7", "send GameManager AddCash 40", "enter" + k);
        Assert.Equal("Buy for 25 $", Buy);
        Run("press BuyButton", "leave" + k, "wait 1.1", "enter" + k);
        Assert.Equal("15$", Cash);
        Assert.Equal("Rounds Full", Buy);
        Assert.False(Get<Button>("BuyButton").interactable);
        // One throw spends a round, so a refill at half of 25, which is 12.5, is offered to a
        // player holding 15.
        Run("leave" + k, "send GameManager Switch_ThrowableWeapon", "send GameManager ThrowAttackStart", "send Player ThrowBladesFire", "enter" + k);
        Assert.Equal("Refill for 12.5", Buy);
        // 15 - 12.5 + 150 = 152.5, and the knives are back to 5 rounds.
        Run("press BuyButton", "leave" + k, "send GameManager AddCash 150", "enter" + p);
        Assert.Equal("152.5$", Cash);
        Assert.Equal(5, Get<PlayerWeaponScript>("ThrowingKnife").roundLeft);
        Assert.Equal("Buy for 150 $", Buy);
        // 152.5 - 150 + 100 = 102.5.
        Run("press BuyButton", "leave" + p, "wait 1.1", "send GameManager AddCash 100", "enter" + p);
        Assert.Equal("102.5$", Cash);
        Assert.Equal("Rounds Full", Buy);
        // One shot makes the pistol refill 75, half of 150; 102.5 - 75 = 27.5, and the pistol is
        // back to 12 rounds.
        Run("leave" + p, "send GameManager Switch_RangedWeapon", "send GameManager Player_Firing", "wait 0.1", "send Player WeaponFire", "enter" + p);
        Assert.Equal("Refill for 75", Buy);
        Run("press BuyButton");
        Assert.Equal("27.5$", Cash);
        Assert.Equal(12, Get<PlayerWeaponScript>("Pistol").roundLeft);
    }
}
