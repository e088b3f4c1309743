using Xunit;
using UnityEngine;

[Collection("in-process")]
public class BuildTests
{
    [Fact]
    public void BuyingABowTakesItsPriceAndOwnsItBothSaved()
    {
        TestKit.FreshPrefs("UserCoins", "5000");
        Assert.False(GameVar.GetBowsBuyStatus(2));

        GameVar.ShoppingBuy(0, 2, 3000);

        Assert.Equal(2000, GameVar.GetUserCoins());
        Assert.True(GameVar.GetBowsBuyStatus(2));
        Assert.Equal(2000, PlayerPrefs.GetInt("UserCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyBow2"));
        Assert.Contains("BuyBow2\t1", System.IO.File.ReadAllText(PlayerPrefs.FilePath));
    }
}
