/*
 * Checks the location chooser in the game scene: the arrows stay put until CorrectChooseLoc
 * unlocks them, then wrap over three locations; buying takes gold or opens the shop; and the
 * chosen location sets the run's build pieces and music.
 */
using AMEvents;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocationTests : GameTest
{
    static ChooseLocation Choose => Get<ChooseLocation>("ChooseLocation");

    static void Unlock() => Get<CorrectChooseLocation>("ChooseLocation").CorrectChooseLoc();

    [Fact]
    public void ArrowsWrapBothWaysOnceUnlockedAndSetEachLocation()
    {
        // Location 2's best distance, which shows as 321 only when the arrows reach Alien Forest.
        PlayerPrefs.SetFloat("bestrecord2", 321);
        Game();
        var choose = Choose;
        ColorUtility.TryParseHtmlString("#00E5FF", out var neon);
        Assert.Equal(neon, choose.lightlinemat.GetColor("_Color"));
        Assert.Same(choose.immmainicon[0], choose.mainicon.sprite);
        choose.RightArrowChooseLocation();
        // Before unlocking, the right arrow leaves the index at 0.
        Assert.Equal(0, ChooseLocation.indexlocation);
        Unlock();
        string State() => choose.NameLocationLabel.text + " " + choose.LocationsAnimator.GetInteger("locationint") + " " +
                          choose.BestDistanceLabel.text + " " + choose.PricesForLocationsText.text + " " + Find("BuyButton").activeSelf;
        var seen = new string[6];
        // Right goes 1, 2, 0 and left goes 2, 1, 0. At index 0 the buy button is hidden and the
        // price label keeps the last location's price: 2000 when coming from Alien Forest, 1000
        // when coming from Wandering Moons.
        for (var n = 0; n < 3; n++) { choose.RightArrowChooseLocation(); seen[n] = State(); }
        for (var n = 3; n < 6; n++) { choose.LeftArrowChooseLocation(); seen[n] = State(); }
        Assert.Equal(new[]
        {
            "Wandering Moons 1 0 1000 True", "Alien Forest 2 321 2000 True", "Neon Skyscrapers 0 0 2000 False",
            "Alien Forest 2 321 2000 True", "Wandering Moons 1 0 1000 True", "Neon Skyscrapers 0 0 1000 False"
        }, seen);
        Assert.Equal(choose.bluec[1], choose.objectmazemat.GetColor("_Color"));
        Wait(1);
        Assert.InRange(Camera.main.backgroundColor.b, 0.005f, choose.bluec[2].b);
    }

    [Fact]
    public void BuyingALocationTakesThePriceAndSwapsToNextButShortOfGoldOpensTheShop()
    {
        Game();
        Unlock();
        // Location 1 costs 1000 and a fresh start holds no gold, so the first buy opens the shop
        // and saves nothing.
        Choose.RightArrowChooseLocation();
        Choose.BuyLocation();
        Assert.True(Find("ShopCanvas").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("sphereloc"));
        // 1500 less the 1000 price leaves the 500 checked below.
        Main.GoldPlus(1500);
        Choose.BuyLocation();
        Assert.Equal(1, PlayerPrefs.GetInt("sphereloc"));
        Assert.Equal(500, Gold);
        Assert.False(Get<Button>("BuyButton").enabled);
        Assert.True(Child("BuyButton", 3).activeSelf);
        // About a second after buying, the disabled buy button and its fourth child give way to
        // NextButton, and the bought location keeps the buy button hidden on return.
        Wait(1.1f);
        Assert.False(Find("BuyButton").activeSelf);
        Assert.True(Find("NextButton").activeSelf);
        Assert.False(Child("BuyButton", 3).activeSelf);
        Choose.RightArrowChooseLocation();
        Choose.LeftArrowChooseLocation();
        Assert.False(Find("BuyButton").activeSelf);
    }

    [Fact]
    public void ToChooseBallAndBackSwitchTheScreensAndTheRunBuildsTheChosenLocation()
    {
        Game();
        Unlock();
        // Left from index 0 wraps to 2, which ToChooseBall hands to Main.correctlocchoose.
        Choose.LeftArrowChooseLocation();
        Choose.ToChooseBall();
        Assert.Equal(2, Main.correctlocchoose);
        Assert.True(Find("CanvasChooseBall").activeSelf && Find("Blur").activeSelf);
        Assert.False(Find("CanvasMenu").activeSelf || Find("GoldLabel").activeSelf || Ad.Banner.visible);
        Choose.ToChooseLocation();
        Assert.False(Find("CanvasChooseBall").activeSelf || Find("Blur").activeSelf);
        Assert.True(Find("CanvasMenu").activeSelf && Ad.Banner.visible);
        Assert.Equal(0, Choose.LocationsAnimator.GetInteger("baseballint"));
        Choose.ToChooseBall();
        // Location 2's run builds TriangleLocation pieces and plays clip 5.
        Main.StartRun();
        Assert.Equal("TriangleLocation(Clone)", Child("Build1", 0).name);
        Assert.Equal("5", Get<AudioPlayScript>("Audio").music.clip.name);
    }
}
