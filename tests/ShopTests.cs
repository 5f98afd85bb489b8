using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingADrinkRaisesHealthAndTakesTheCash()
    {
        Run("load 3", "wait 7", "send GameManager AddCash 100", "send GameManager PlayerHealthDamage 30", "enter Player Shop_Drink");
        Assert.Equal("Buy Drink for 50 $", TextOf("BuyText"));
        Run("press BuyButton");
        Assert.Equal("50$", TextOf("cash_text_UI"));
        Assert.Equal(0.95f, Get<UnityEngine.UI.Image>("Health_Filler").fillAmount, 3);
    }
}
