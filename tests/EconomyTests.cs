/*
 * Checks the cash and lock-pick counters and the kill count that ends a level. Each test loads
 * scene 3, waits 7 seconds, then sends GameManager or enemy messages through the host and reads
 * the on-screen texts and saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EconomyTests : GameTest
{
    // Only the balance before adding is checked against 999; removing stops once it is not positive.
    [Fact]
    public void CashIsCappedByTheBalanceBeforeAddingAndSaved()
    {
        // 990 is accepted, and then 50 more brings the balance to 1040, so the display shows
        // 1040$.
        Run("load 3", "wait 7", "send GameManager AddCash 990", "send GameManager AddCash 50");
        Assert.Equal("1040$", TextOf("cash_text_UI"));
        // This add of 50 is dropped at 1040, so the footer keeps showing 1040$.
        Run("send GameManager AddCash 50");
        Assert.Equal("1040$", TextOf("Footer_CurrencyAmount"));
        // 1040 - 1100 = -60, and the later remove of 10 leaves -60 both on screen and in
        // CashEarned.
        Run("send GameManager RemoveCash 1100", "send GameManager RemoveCash 10");
        Assert.Equal("-60$", TextOf("cash_text_UI"));
        Assert.Equal(-60f, PlayerPrefs.GetFloat("CashEarned"));
    }

    [Fact]
    public void LockPicksAreCappedAndFloored()
    {
        // 98 + 5 = 103 is accepted, but the third add of 5 is refused once the count is 103.
        Run("load 3", "wait 7", "send GameManager AddLockPick 98", "send GameManager AddLockPick 5", "send GameManager AddLockPick 5");
        Assert.Equal("103", TextOf("lockPick_Count_UI"));
        // Removing 103 reaches 0, and the extra remove leaves the count at 0 rather than -1.
        Run("send GameManager RemoveLockPick 103", "send GameManager RemoveLockPick 1");
        Assert.Equal("0", TextOf("lockPick_Count_UI"));
    }

    [Fact]
    public void LastKillCompletesTheLevelOneSecondLater()
    {
        // After three hits of 60 on the first enemy, the kill counter reads 1 / 3.
        Run("load 3", "wait 7", "send Enemy1 TakeDamage 60", "send Enemy1 TakeDamage 60", "send Enemy1 TakeDamage 60");
        Assert.Equal("1 / 3", TextOf("people_text_UI"));
        // The completion panel is still hidden 0.9 seconds after the last kill and shown by 1.1
        // seconds.
        Run("send Enemy2 TakeDamage 100", "send Enemy3 TakeDamage 100", "wait 0.9");
        Assert.Equal("3 / 3", TextOf("people_text_UI"));
        Assert.False(Active("LevelCompletePanel"));
        Run("wait 0.2");
        Assert.True(Active("LevelCompletePanel"));
        Assert.False(Active("InGameUI"));
        Run("wait 1");
        // A second after the panel opens, an interstitial tagged 4 is printed and LevelsUnlocked
        // is saved as 3.
        Assert.Contains("[ad] interstitial 4", Output.ToString());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(Get<Button>("StoryLevel3").interactable);
    }
}
