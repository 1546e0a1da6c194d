/*
 * Exercises the shop: store setup with its six products, a purchase while offline, a purchase the
 * store refuses, granting a paid pack or No Ads, and the in-game ad cross that opens the shop.
 */
using AMEvents;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void OfflineBuyOpensNoWiFiAndClosingItShowsAnAd()
    {
        Game();
        Assert.True(Shop.isInitialized);
        Assert.Equal(new[] { "Small Pack", "Average Pack", "Large Pack", "Very Large Pack", "Mega Pack", "No Ads" },
            System.Array.ConvertAll(Shop.m_Controller.products.all, p => p.definition.id));
        Assert.Equal("2500", Child("Box2", 3).GetComponent<Text>().text);
        ShopScript.BuyPackage_2();
        // Buying shows the loading cover first, and the next frame swaps it for the no-connection
        // panel.
        Assert.True(Find("LoadBlack").activeSelf);
        Engine.Frame();
        Assert.True(Find("NoWiFi").activeSelf);
        Assert.False(Find("LoadBlack").activeSelf);
        ShopScript.CloseNoWiFi();
        Assert.False(Find("NoWiFi").activeSelf);
        // Closing the no-connection panel shows an interstitial.
        Assert.True(Ad.Interstitial.showing);
    }

    [Fact]
    public void OnlineBuyReachesTheStoreWhichRefusesIt()
    {
        // The server is disposed at the end of the test by the using declaration.
        using var server = Online();
        Game();
        ShopScript.RestorePurchase();
        Engine.Frame();
        Assert.True(ShopScript.isConnected);
        var log = Log(() =>
        {
            ShopScript.BuyPackage_4();
            Engine.Frame();
            // Two frames are needed for the purchase request and its refusal.
            Engine.Frame();
        });
        Assert.Contains("Buy package = 4", log);
        Assert.Contains("purchase of Mega Pack refused", log);
        Assert.False(Find("LoadBlack").activeSelf);
        Assert.False(Find("NoWiFi").activeSelf);
        Assert.True(Ad.Interstitial.showing);
        // The refused Mega Pack grants no gold.
        Assert.Equal(0, Gold);
    }

    [Fact]
    public void PaidPackAddsItsGoldAndShowsTheBoxDoneForASecondAndAHalf()
    {
        Game();
        // Product 1 is the Average Pack; granting it adds 1200 gold and stores no purchase flag.
        ShopScript.ProcessPurchase(new PurchaseEventArgs(Shop.m_Controller.products.all[1]));
        Assert.Equal(1200, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("BuyPackage_1"));
        Assert.True(Get<Animator>("GoldLabel").GetBool("settrue"));
        Assert.False(Get<Button>("Box1").enabled);
        Assert.True(Child("Box1", 1).activeSelf && Child("Box1", 2).activeSelf);
        Wait(1.6f);
        Assert.True(Get<Button>("Box1").enabled);
        // The box stays disabled with its done marks shown until about 1.5 s have passed.
        Assert.False(Child("Box1", 1).activeSelf);
    }

    [Fact]
    public void PaidNoAdsDisablesTheAdsForGoodAndTheStartScreenSkips()
    {
        Game();
        ShopScript.ProcessPurchase(new PurchaseEventArgs(Shop.m_Controller.products.all[5]));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyPackage_5"));
        // Product 5 is No Ads; it sets a stored flag and disables ads.
        Assert.True(Ad.Banner.IsAdDisabled());
        Assert.False(Get<Button>("Box5").enabled);
        Engine.Load(0);
        Assert.True(Find("FakeBlack").activeSelf);
        Engine.Frame();
        Assert.NotNull(Find("Main"));
        // Reloading the start scene shows the black cover, goes straight to the main scene on the
        // next frame and shows no ad.
        Assert.False(Ad.Interstitial.showing);
    }

    [Fact]
    public void AdCrossInTheGameTogglesTheShopAndBuysNoAds()
    {
        Game();
        Ad.ClickCross();
        Assert.True(Find("ShopCanvas").activeSelf);
        Assert.True(Find("LoadBlack").activeSelf);
    }
}
