/*
 * Checks weapon switching, gun shots, melee hits, throws and the special knockout attack in scene
 * 3. Each test runs "load 3" and "wait 1" through Run, then drives the game with further command
 * strings and reads state back through small helpers: sprite names, button interactable flags, the
 * animator's layer-0 state, HealthManager health, and whether vTopDownController still takes
 * left-stick input. The waits between commands matter to the assertions, such as 0.1 s after
 * firing starts and 2.1, 3.1 or 5.1 s before the state is read again.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CombatTests : GameTest
{
    static string Spr(string p) { return Get<Image>(p).sprite.name; }
    static bool On(string p) { return Get<Button>(p).interactable; }
    /// <summary>
    /// Reads the state of layer 0 only.
    /// </summary>
    static bool Anim(string p, string s) { return Get<Animator>(p).GetCurrentAnimatorStateInfo(0).IsName(s); }
    static float Hp(string p) { return Get<HealthManager>(p).health; }
    static bool Control() { return Get<vTopDownController>("Player").receiveLeftStickInput; }
    static void Is(string e, string p) { Assert.Equal(e, TextOf(p)); }

    [Fact]
    public void SwitchingCyclesTheAvailableWeaponsThenNone()
    {
        // With nothing unlocked, the first Switch_MeleeWeapon shows Punch and its button, and the
        // second goes back to no weapon and the plain Attack_Button.
        Run("load 3", "wait 1", "send GameManager Switch_MeleeWeapon");
        Assert.True(Active("Punch") && Active("MeleeAttack_Butt") && !Active("Attack_Button"));
        Assert.Equal("PunchButton", Spr("MeleeAttack_Butt"));
        Run("send GameManager Switch_MeleeWeapon");
        Assert.True(!Active("Punch") && !Active("MeleeAttack_Butt") && Active("Attack_Button"));
        // With Pistol and SMG unlocked, three switches step Pistol (12 rounds shown), then SMG
        // (40), then none (0, with the fire button not interactable).
        Run("send Pistol UnlockThisWeapon", "send SMG UnlockThisWeapon", "send GameManager Switch_RangedWeapon");
        Is("12", "gunAmmo_Count_UI");
        Run("send GameManager Switch_RangedWeapon");
        Assert.True(Active("SMG") && !Active("Pistol"));
        Is("40", "gunAmmo_Count_UI");
        Run("send GameManager Switch_RangedWeapon");
        Assert.True(!Active("SMG") && !On("FireGun_Butt"));
        Is("0", "gunAmmo_Count_UI");
        Run("send Shuriken UnlockThisWeapon", "send GameManager Switch_ThrowableWeapon");
        Is("8", "throw_Count_UI");
        Assert.Equal("ShurikenButton", Spr("ThrowAttack_Butt"));
        Run("send GameManager Switch_ThrowableWeapon");
        Assert.True(!Active("Shuriken") && !On("ThrowAttack_Butt"));
        Assert.Equal("NoThrowWeapon", Spr("ThrowAttack_Butt"));
        // Equip_Unequip_Gun toggles Pistol, and SpecialAttack_Button is hidden while the gun is
        // out and shown again when it is put away.
        Run("send Player Equip_Unequip_Gun");
        Assert.True(Active("Pistol") && !Active("SpecialAttack_Button"));
        Run("send Player Equip_Unequip_Gun");
        Assert.True(!Active("Pistol") && Active("SpecialAttack_Button"));
    }

    [Fact]
    public void AMeleeWeaponAndAGunPutEachOtherAway()
    {
        // Switching to melee while Pistol is out puts the gun away, and the fire button becomes
        // not interactable with 0 shown. The reverse switch at the next step hides Punch and its
        // button.
        Run("load 3", "wait 1", "send Pistol UnlockThisWeapon", "send GameManager Switch_RangedWeapon", "send GameManager Switch_MeleeWeapon");
        Assert.True(Active("Punch") && !Active("Pistol") && !On("FireGun_Butt"));
        Is("0", "gunAmmo_Count_UI");
        Run("send GameManager Switch_RangedWeapon");
        Assert.True(Active("Pistol") && !Active("Punch") && !Active("MeleeAttack_Butt") && Active("Attack_Button"));
    }

    [Fact]
    public void ShotsSpendRoundsAndHurtTheNearestLivingEnemy()
    {
        // Enemy2 is entered before Enemy1, yet the first two shots hit Enemy1: ammo goes from 12
        // to 10 and Enemy1's health reads 50.
        Run("load 3", "wait 1", "send Pistol UnlockThisWeapon", "send GameManager Switch_RangedWeapon",
            "enter Player Enemy2", "enter Player Enemy1", "send GameManager Player_Firing", "wait 0.1",
            "send Player WeaponFire", "send Player WeaponFire");
        Is("10", "gunAmmo_Count_UI");
        Assert.Equal(50f, Hp("Enemy1"));
        // Three more shots bring ammo to 7. By the fifth shot Enemy1 is down ("1 / 3"), so that
        // shot lowers Enemy2 to 75.
        Run("send Player WeaponFire", "send Player WeaponFire", "wait 0.1", "send Player WeaponFire");
        Is("1 / 3", "people_text_UI");
        Assert.Equal(75f, Hp("Enemy2"));
        // After Player_StopFiring a WeaponFire still spends a round (7 to 6), but Enemy2 stays at
        // 75.
        Run("send GameManager Player_StopFiring", "send Player WeaponFire");
        Is("6", "gunAmmo_Count_UI");
        Assert.Equal(75f, Hp("Enemy2"));
    }

    [Fact]
    public void MeleeHitsWhileSwingingAndThrowsWaitForTheLastOne()
    {
        Run("load 3", "wait 1");
        BuyMelee("Axe");
        // The second Switch_MeleeWeapon is the one after Punch, and the test reads Axe/Trail after
        // it. Four Axe contacts with Enemy1 while hitting is on lead to "1 / 3".
        Run("send ThrowingKnife UnlockThisWeapon", "send GameManager Switch_MeleeWeapon",
            "send GameManager Switch_MeleeWeapon", "send GameManager Switch_ThrowableWeapon", "send GameManager MeleeAttackStart",
            "send Player SetMeleeHittingTrue", "enter Axe Enemy1", "enter Axe Enemy1", "enter Axe Enemy1", "enter Axe Enemy1");
        Assert.True(Get<TrailRenderer>("Axe/Trail").enabled);
        Is("1 / 3", "people_text_UI");
        // Once hitting is off, an Axe contact leaves Enemy2 at 100. A throw started at this point
        // leaves the Player in AttackB, not Throw.
        Run("send Player SetMeleeHittingFalse", "enter Axe Enemy2", "send GameManager ThrowAttackStart");
        Assert.False(Get<TrailRenderer>("Axe/Trail").enabled);
        Assert.Equal(100f, Hp("Enemy2"));
        Assert.True(Anim("Player", "AttackB"));
        // After 2.1 s the throw starts, and the two fires leave the count at 4. A throw 2.1 s
        // later with one fire makes it 3.
        Run("wait 2.1", "send GameManager ThrowAttackStart", "send Player ThrowBladesFire", "send Player ThrowBladesFire");
        Assert.True(Anim("Player", "Throw"));
        Is("4", "throw_Count_UI");
        Run("wait 2.1", "send GameManager ThrowAttackStart", "send Player ThrowBladesFire");
        Is("3", "throw_Count_UI");
    }

    [Fact]
    public void SpecialAttackKnocksOutTheEnemyInTheZone()
    {
        Run("load 3", "wait 1");
        // A step to the right: the player turns to 349° and still stands behind the enemy at 0°.
        Find("Player").transform.position = new Vector3(1, 0, 0);
        // A successful knockout turns off Enemy1's vision child and removes its AICharacterControl
        // and Rigidbody. Player input is off until the 5.1 s wait has passed.
        Run("enter Enemy1 SpecialAttackZone", "send GameManager SpecialAttack");
        Assert.False(Active("Enemy1/EnemyVision"));
        Assert.Null(Get<AICharacterControl>("Enemy1"));
        Assert.Null(Get<Rigidbody>("Enemy1"));
        Assert.True(Anim("Enemy1", "GetKnockOutAnim1") && Anim("Player", "KnockOut") && !Control());
        Run("wait 5.1");
        Assert.True(Anim("Player", "Free Movement") && Control());
    }

    [Fact]
    public void AnEnemyFacingAwayFromThePlayerGetsTheCounterKnockout()
    {
        // Enemy2 is knocked out first, and the 5.1 s wait restores control before Enemy1, left at
        // its start position, gets the counter version. That version also removes Enemy1's
        // CapsuleCollider, and control returns after 3.1 s.
        Run("load 3", "wait 1", "enter Enemy2 SpecialAttackZone", "send GameManager SpecialAttack", "wait 5.1",
            "enter Enemy1 SpecialAttackZone", "send GameManager SpecialAttack");
        Assert.True(Anim("Enemy1", "GetCounterKnockOutAnim1") && Anim("Player", "CounterKnockOut") && !Control());
        Assert.Null(Get<CapsuleCollider>("Enemy1"));
        Run("wait 3.1");
        Assert.True(Anim("Player", "Free Movement") && Control());
    }

    [Fact]
    public void NoSpecialAttackOnADeadEnemyOrByADeadPlayer()
    {
        // The attack changes nothing when the target has taken 100 damage, and nothing when the
        // player has taken 100 damage: vision stays on and input stays on in both cases.
        Run("load 3", "wait 1", "send Enemy1 TakeDamage 100", "enter Enemy1 SpecialAttackZone", "send GameManager SpecialAttack");
        Assert.True(Active("Enemy1/EnemyVision") && Control());
        Run("send GameManager PlayerHealthDamage 100", "enter Enemy2 SpecialAttackZone", "send GameManager SpecialAttack");
        Assert.True(Active("Enemy2/EnemyVision") && Control());
    }
}
