/*
 * Checks the main game script: gold and its label, the shop toggle, the ability and ball-name
 * lookups, mute switches that outlive a reload, and a run from start to game over with a best
 * distance kept per location.
 */
using AMEvents;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests : GameTest
{
    [Fact]
    public void GoldStockShopNameAndTheSoundSwitches()
    {
        PlayerPrefs.SetInt("gold", 70);
        Game();
        var label = Get<Text>("GoldLabel");
        Assert.Equal("70", label.text);
        // 70 plus 30 minus 40 gives the 60 shown.
        Main.GoldPlus(30);
        Main.GoldMinus(40);
        Assert.Equal("60", label.text);
        // Exactly the stock passes; one more fails.
        Assert.True(Main.CheckMoneyCount(60));
        Assert.False(Main.CheckMoneyCount(61));
        // SetGoldCount shows the stored value, so a direct PlayerPrefs write appears in the label.
        PlayerPrefs.SetInt("gold", 5);
        Main.SetGoldCount();
        Assert.Equal("5", label.text);
        Main.ShopOpenClose();
        Assert.True(Find("ShopCanvas").activeSelf);
        Main.ShopOpenClose();
        Assert.False(Find("ShopCanvas").activeSelf);
        PlayerPrefs.SetInt("magnets", 2);
        var magnet = 1;
        // The stored magnets count drops from 2 to 1.
        Main.MinusAmountOfAbilityFunction(ref magnet);
        Assert.Equal(1, PlayerPrefs.GetInt("magnets"));
        Main.correctlocchoose = 1;
        Get<detectchangenameball>("CanvasChooseBall").cht();
        Assert.Equal("Moon Ball", Get<Text>("BallName").text);
        var audio = Get<AudioPlayScript>("Audio");
        Main.MusicOnOff();
        Main.SoundsOnOff();
        Assert.True(MainScriptUpgradeChooseBall.musiconoffbool && MainScriptUpgradeChooseBall.soundsonoffbool);
        Assert.True(audio.music.mute && audio.sounds.mute && Get<AudioSource>("Ball").mute);
        // The mute flags are static and survive Reload, so the rebuilt audio sources start muted;
        // one more MusicOnOff unmutes the music.
        Reload();
        audio = Get<AudioPlayScript>("Audio");
        Assert.True(audio.music.mute && audio.sounds.mute && Get<AudioSource>("Ball").mute);
        Main.MusicOnOff();
        Assert.False(MainScriptUpgradeChooseBall.musiconoffbool || audio.music.mute);
    }

    [Fact]
    public void RunStartsOnTheChosenLocationAndGameOverEndsIt()
    {
        Game();
        Get<CorrectChooseLocation>("ChooseLocation").CorrectChooseLoc();
        Get<ChooseLocation>("ChooseLocation").LeftArrowChooseLocation();
        Get<ChooseLocation>("ChooseLocation").ToChooseBall();
        Main.StartRun();
        Assert.False(Find("CanvasChooseBall").activeSelf || Find("Blur").activeSelf);
        Assert.Equal("TriangleLocation(Clone)", Child("Build0", 0).name);
        Assert.Equal("TriangleLocation(Clone)", Child("Build1", 0).name);
        Assert.Equal(5, Find("FirstBlocks").transform.childCount);
        var music = Get<AudioPlayScript>("Audio").music;
        Assert.True(music.clip.name == "5" && music.isPlaying);
        var z = Find("BallRig").transform.position.z;
        // The distance stays 0 for about the first second of a run: 0 at 0.9 seconds, above 0 at
        // 1.1.
        Wait(0.9f);
        Assert.Equal(0, Spawn.DistanceCount);
        Wait(0.2f);
        Assert.True(Spawn.DistanceCount > 0);
        Assert.True(Find("BallRig").transform.position.z > z);
        Main.GameOver();
        Assert.False(Control.enabled || Spawn.distancecountplusbool);
        // Location 2's best goes under the key bestrecord2.
        Assert.Equal(Spawn.DistanceCount, PlayerPrefs.GetFloat("bestrecord2"));
        Assert.True(Find("GameOver").activeSelf);
        Get<correctgameoverw>("GameOver").setanimefalse();
        Assert.True(Find("Blur").activeSelf);
        Assert.False(Get<Animator>("GameOver").enabled);
        Reload();
        // After the reload the chooser is back at Neon Skyscrapers, so the next run builds
        // CubeLocation pieces and plays clip 2.
        Assert.Equal("Neon Skyscrapers", Get<Text>("LocationName").text);
        Get<ChooseLocation>("ChooseLocation").ToChooseBall();
        Main.StartRun();
        Assert.Equal("CubeLocation(Clone)", Child("Build0", 0).name);
        Assert.True(Main.correctlocchoose == 0 && Get<AudioPlayScript>("Audio").music.clip.name == "2");
    }

    [Fact]
    public void GameOverKeepsOnlyABetterDistanceOfTheChosenLocation()
    {
        PlayerPrefs.SetFloat("bestrecord1", 300);
        Game();
        Main.correctlocchoose = 1;
        // Set to 0 before GameOver, after which an interstitial is expected to show.
        Get<ControlShowADS>("Ads").DeltaTime = 0;
        Spawn.DistanceCount = 200;
        // 200 is below the stored 300 and leaves it; 400 replaces it, and the unsuffixed
        // bestrecord key stays 0.
        Main.GameOver();
        Assert.Equal(300, PlayerPrefs.GetFloat("bestrecord1"));
        Assert.True(Ad.Interstitial.showing);
        Spawn.DistanceCount = 400;
        Main.GameOver();
        Assert.Equal(400, PlayerPrefs.GetFloat("bestrecord1"));
        Assert.Equal(0, PlayerPrefs.GetFloat("bestrecord"));
    }
}
