/*
 * Checks the start screen's timed load, its ad and cross purchase, the menu's fade-in, the daily
 * bonus's day counting and date source, and the daily cap on rewarded videos. Dates are stored as
 * long date strings, so each case sets them relative to today.
 */
using System;
using AMEvents;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartScreenFillsThenShowsAnAdAndLoadsTheGame()
    {
        Engine.Load(0);
        Assert.False(Find("FakeBlack").activeSelf);
        // The bar is about half full at 5.5 seconds and the game scene is in by 11.1, so the fill
        // takes about 11 seconds.
        Wait(5.5f);
        Assert.InRange(Get<Image>("Progress").fillAmount, 0.49f, 0.51f);
        Wait(5.6f);
        Assert.NotNull(Find("Main"));
        Assert.True(Ad.Interstitial.showing);
    }

    [Fact]
    public void StartScreenCrossSavesStartPurchaseAndTheGameThenBuysNoAds()
    {
        Engine.Load(0);
        Engine.Frame();
        // The cross on the start screen stores StartPurchase 1, and the game scene loads on the
        // very next frame.
        Ad.ClickCross();
        Assert.Equal(1, PlayerPrefs.GetInt("StartPurchase"));
        Engine.Frame();
        Assert.NotNull(Find("Main"));
        // Two frames into the game, StartPurchase is back to 0 and, with WWW aimed at a closed
        // port, NoWiFi shows.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("StartPurchase"));
        Assert.True(Find("NoWiFi").activeSelf);
    }

    [Fact]
    public void MenuOnFadesTheMenuInThenTheBonusPanel()
    {
        Game();
        Get<SetOnMenu>("Menu").MenuOn();
        Assert.False(Find("Blur").activeSelf);
        Assert.True(Get<Animator>("MainCamera").GetBool("camflymenu"));
        // The menu is fully shown after 1.1 seconds, GoldMenu starts fading in during the next
        // second, and one more second disables SetOnMenu and hides the start canvas.
        Wait(1.1f);
        Assert.Equal(1, Get<CanvasGroup>("CanvasMenu").alpha);
        Assert.True(Find("WatchEffect").activeSelf && Find("NextEffect").activeSelf);
        Assert.False(Find("GoldMenu").activeSelf);
        Wait(1);
        Assert.True(Find("GoldMenu").activeSelf);
        Assert.InRange(Get<CanvasGroup>("GoldMenu").alpha, 0.01f, 0.5f);
        Wait(1);
        Assert.False(Get<SetOnMenu>("Menu").enabled);
        Assert.False(Find("CanvasStartScreen").activeSelf);
    }

    [Fact]
    public void FirstBonusOpensAtDayOneAndTheClaimPaysSavesAndCloses()
    {
        Game();
        // With no claim saved, the bonus opens in place of the menu, its button at day 0's slot.
        Assert.True(Find("CanvasEveryDayBonus").activeSelf);
        Assert.False(Find("CanvasMenu").activeSelf);
        Assert.Equal(new Vector3(-505, -142, 0), Find("TakeButton").transform.localPosition);
        // Day one pays 50, shows Day0's fourth child and sets DaysCount to 1; the date is saved a
        // moment later, and the canvas closes about two seconds after that.
        Get<EveryDayBonus>("DailyBonus").TakeDailyBonus();
        Assert.Equal(50, Gold);
        Assert.True(Child("Day0", 3).activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));
        Wait(0.2f);
        Assert.Equal(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("LastBonusDateTime"));
        Assert.True(Ad.Banner.visible);
        Wait(2);
        Assert.False(Find("CanvasEveryDayBonus").activeSelf);
        Assert.True(Find("CanvasMenu").activeSelf);
    }

    /// <summary>
    /// A claim yesterday opens at day 2 with Day1's fourth child shown. A claim today keeps the
    /// bonus closed. A claim three days ago, or none, restarts at day 0 with the button at x -505;
    /// the day 2 slot sits at x 0.
    /// </summary>
    [Theory]
    [InlineData(-1, true, 0f, 2)]
    [InlineData(0, false, 0f, 2)]
    [InlineData(-3, true, -505f, 0)]
    [InlineData(null, true, -505f, 0)]
    public void DailyBonusByTheLastClaimYesterdayTodayOlderOrNone(int? daysAgo, bool open, float slotX, int dayCount)
    {
        PlayerPrefs.SetInt("DaysCount", 2);
        if (daysAgo != null) PlayerPrefs.SetString("LastBonusDateTime", DateTime.Now.AddDays(daysAgo.Value).ToLongDateString());
        Game();
        Wait(0.1f);
        var bonus = Get<EveryDayBonus>("DailyBonus");
        Assert.Equal(open, bonus.CanvasEveryDayBonus.activeSelf);
        Assert.Equal(dayCount, bonus.daycount);
        if (!open) return;
        Assert.Equal(slotX, Find("TakeButton").transform.localPosition.x);
        Assert.Equal(daysAgo == -1, Child("Day1", 3).activeSelf);
        Assert.Equal(dayCount, PlayerPrefs.GetInt("DaysCount"));
        Game();
        Wait(0.1f);
        Assert.True(Find("CanvasEveryDayBonus").activeSelf);
    }

    [Fact]
    public void FifthBonusDayPaysItsAmountAndWrapsToTheFirstTheNextDay()
    {
        // Day index 4, claimed yesterday, pays 500 and wraps DaysCount to 0; the claim saved today
        // keeps the next load closed.
        PlayerPrefs.SetInt("DaysCount", 4);
        PlayerPrefs.SetString("LastBonusDateTime", DateTime.Now.AddDays(-1).ToLongDateString());
        Game();
        Wait(0.1f);
        Get<EveryDayBonus>("DailyBonus").TakeDailyBonus();
        Assert.Equal(500, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("DaysCount"));
        Wait(0.2f);
        Game();
        Wait(0.1f);
        Assert.False(Find("CanvasEveryDayBonus").activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DailyBonusTakesTheNetworkDateWhenTheConnectionCheckPassesOrElseTheDevicesDate(bool worldClock)
    {
        using var server = Online();
        var root = Environment.GetEnvironmentVariable("WWW_BASE") + "/";
        // Moving the listener to /admin/ keeps the connection check answering while the
        // world-clock path no longer reaches Answer.
        if (!worldClock)
        {
            server.Prefixes.Remove(root);
            server.Prefixes.Add(root + "admin/");
        }
        Game();
        var log = Log(() =>
        {
            Get<EveryDayBonus>("DailyBonus").TakeDailyBonus();
            Wait(0.2f);
        });
        // Both cases log the same line; the saved date is the UTC date with the clock and the
        // device's local date without it.
        Assert.Contains("date from internet", log);
        var date = worldClock ? DateTime.UtcNow.Date : DateTime.Now.Date;
        Assert.Equal(date, EveryDayBonus.worldTime.datatime.Date);
        Assert.Equal(date.ToLongDateString(), PlayerPrefs.GetString("LastBonusDateTime"));
    }

    [Fact]
    public void WatchedRewardedVideoPaysAndCountsTheView()
    {
        Game();
        var button = Get<Button>("WatchAdsButton");
        Assert.True(button.interactable && Find("WatchAdsEffect").activeSelf);
        // The button goes inactive a frame after the request, and the close pays 100, counts view
        // 1 and stores today's date.
        Get<WatchADSforGold>("WatchAds").DetectCountWatchADS();
        Engine.Frame();
        Assert.False(button.interactable || Find("WatchAdsEffect").activeSelf);
        Ad.Close();
        Assert.Equal(100, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("day"));
        Assert.Equal(1, PlayerPrefs.GetInt("firstddd"));
        Assert.Equal(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("DayTodayDateTime"));
    }

    [Fact]
    public void FifthViewOfTheDayHidesTheButtonAndBringsTheMenuBack()
    {
        // Four views today, so this fifth one hides the button and brings the menu back without
        // the blur.
        PlayerPrefs.SetInt("firstddd", 1);
        PlayerPrefs.SetInt("day", 4);
        PlayerPrefs.SetString("DayTodayDateTime", DateTime.Now.ToLongDateString());
        Game();
        Find("CanvasMenu").SetActive(false);
        Get<WatchADSforGold>("WatchAds").DetectCountWatchADS();
        Ad.Close();
        Assert.False(Find("WatchAdsButton").activeSelf);
        Assert.True(Find("CanvasMenu").activeSelf);
        Assert.False(Find("Blur").activeSelf);
    }

    [Fact]
    public void AfterTheGameSceneReloadsARewardAndTheCrossActOnlyOnce()
    {
        Game();
        // Loading the game scene twice still pays a single reward of 100, and the cross then logs
        // no error.
        Game();
        Get<WatchADSforGold>("WatchAds").DetectCountWatchADS();
        Ad.Close();
        Assert.Equal(100, Gold);
        Assert.DoesNotContain("Error", Log(Ad.ClickCross));
    }

    /// <summary>
    /// Five views today keep the button hidden at count 5; five views on an earlier day show it and
    /// reset the count to 0.
    /// </summary>
    [Theory]
    [InlineData(0, false, 5)]
    [InlineData(-1, true, 0)]
    public void ViewsOfTheDayHideTheButtonUntilANewDay(int daysAgo, bool shown, int count)
    {
        PlayerPrefs.SetInt("firstddd", 1);
        PlayerPrefs.SetInt("day", 5);
        PlayerPrefs.SetString("DayTodayDateTime", DateTime.Now.AddDays(daysAgo).ToLongDateString());
        Game();
        Assert.Equal(shown, Find("WatchAdsButton").activeSelf);
        Assert.Equal(count, PlayerPrefs.GetInt("day"));
    }
}
