/*
 * Drives the ball game's running scene through the test engine and checks it end to end: steering
 * on a computer and on a phone, the shield, magnet, stop-time and extra-life abilities, track
 * segments with their coins and stages, music and sound effects, ad muting and ad pacing, and the
 * tablet layout. Each test calls Game() before touching the scene, changes input or game state,
 * advances time with Wait or Engine.Frame, and asserts on objects looked up by name. The small
 * helpers below read or poke those shared scene objects, so they only make sense after Game().
 */
using System;
using System.Linq;
using AMEvents;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests : GameTest
{
    /// <summary>
    /// The steering target; tests read its local x as the ball's sideways position and sometimes
    /// write it to set up a case.
    /// </summary>
    static Transform Container => Find("Container").transform;
    /// <summary>
    /// Reads the Ball animator's "jump" flag, which a jump input sets and the ball's reset calls
    /// clear.
    /// </summary>
    static bool Jump => Get<Animator>("Ball").GetBool("jump");
    /// <summary>
    /// Simulates the Ball entering the named object's trigger; blocks, coins and spawn markers are
    /// all hit this way.
    /// </summary>
    static void Hit(string name) => Engine.Trigger(Find("Ball"), Find(name));
    /// <summary>The ball rig switched on, standing still unless a speed is given.</summary>
    static void Running(float speed = 0)
    {
        Game();
        Control.MoveSpeed = speed;
        // The rig is enabled only after the speed is set, and one frame runs so its first update
        // has happened before the test acts.
        Control.enabled = true;
        Engine.Frame();
    }

    /// <summary>
    /// Name of the latest one-shot clip on the Audio object's sound source, compared against
    /// "effectN" names.
    /// </summary>
    static string LastEffect => Get<AudioPlayScript>("Audio").sounds.oneShots.Last().name;

    [Fact]
    public void OnAMacKeysSteerWithinTheBandAndAClickJumps()
    {
        // The device model is set before Game() because the control scheme is chosen when the
        // scene starts.
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "MacBookPro18,1");
        Game();
        Control.enabled = true;
        var z = Find("BallRig").transform.position.z;
        Input.keys.Add(KeyCode.LeftArrow);
        Wait(1);
        // Holding left for one second moves the rig about 20 units forward and pins the container
        // near the band edge at about -4.6.
        Assert.InRange(Find("BallRig").transform.position.z - z, 19.5f, 20.5f);
        Assert.InRange(Container.localPosition.x, -4.75f, -4.5f);
        Input.keys.Clear();
        Input.keys.Add(KeyCode.RightArrow);
        Wait(0.5f);
        // Half a second of right arrow takes x from about -4.6 to about 0.4, roughly 10 units per
        // second sideways.
        Assert.InRange(Container.localPosition.x, 0.2f, 0.6f);
        Input.keys.Clear();
        var ball = Find("Ball").transform;
        var axis = ball.rotation * Vector3.right;
        Wait(0.5f);
        // With no key held, the ball's right axis may change by at most 0.01 over half a second.
        Assert.InRange((ball.rotation * Vector3.right - axis).magnitude, 0, 0.01f);
        Input.mouseDown = true;
        Engine.Frame();
        Assert.True(Jump);
        // A click raises the jump flag and BallReadyToJump lowers it again.
        Spawn.BallReadyToJump();
        Assert.False(Jump);
    }

    [Fact]
    public void OnAPhoneTiltThenScreenThirdsSteerAndTheBallDriftsBackPastTheEdges()
    {
        Game();
        Control.enabled = true;
        // A sideways tilt of 0.5 held for half a second moves the container to about 2.5.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Wait(0.5f);
        Assert.InRange(Container.localPosition.x, 2.4f, 2.6f);
        Input.acceleration = Vector3.zero;
        // ChangeControl switches to screen touches, and the container is recentred so the touch
        // checks start from zero.
        Control.ChangeControl();
        Container.localPosition = Vector3.zero;
        (Input.mouseDown, Input.mousePosition) = (true, new Vector3(100, 500, 0));
        Wait(0.3f);
        // A press at x 100 drives the container to about -3 within 0.3 s.
        Assert.InRange(Container.localPosition.x, -3.1f, -2.9f);
        Input.mousePosition = new Vector3(1000, 500, 0);
        Wait(0.6f);
        // A press at x 1000 takes it from about -3 to about 3 in 0.6 s.
        Assert.InRange(Container.localPosition.x, 2.9f, 3.1f);
        Input.mousePosition = new Vector3(540, 500, 0);
        Engine.Frame();
        // A press at x 540, between the two outer thirds, jumps instead of steering.
        Assert.True(Jump);
        Get<RotateBallForward>("Ball").ololo();
        Assert.False(Jump);
        Input.mouseDown = false;
        Container.localPosition = new Vector3(5, 0, 0);
        Wait(0.2f);
        // Released past the edge at 5, the container drifts back to between 4.85 and 4.95 in 0.2
        // s.
        Assert.InRange(Container.localPosition.x, 4.85f, 4.95f);
        Control.ChangeControl();
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Wait(0.2f);
        // The second ChangeControl restores tilt, and a -0.5 tilt then moves it about one unit in
        // 0.2 s.
        Assert.InRange(Container.localPosition.x, 3.8f, 4f);
    }

    [Fact]
    public void CountedShieldNeedsStockSpendsOneIgnoresDangerThenReloads()
    {
        Running();
        Control.ShieldAbilityPowerOn();
        // With no shields in stock the power-on changes nothing.
        Assert.Equal(0, Control.shieldint);
        PlayerPrefs.SetInt("shields", 2);
        Control.ShieldAbilityPowerOn();
        // With a stock of 2, one is spent and the shield counter becomes 1.
        Assert.Equal(1, PlayerPrefs.GetInt("shields"));
        Assert.Equal(1, Control.shieldint);
        Assert.True(Find("ShieldEffect").activeSelf);
        Assert.False(Get<Button>("Ability0").enabled);
        Assert.Equal("effect9", LastEffect);
        Wait(2.5f);
        // The ability icon's fill is about half at 2.5 s, and by 5.1 s the shield is gone.
        Assert.InRange(Get<Image>("Ability0").fillAmount, 0.45f, 0.55f);
        Hit("Block0");
        // While the shield is up, hitting a block does not end the game.
        Assert.False(Find("GameOver").activeSelf);
        Wait(2.6f);
        Assert.Equal(0, Control.shieldint);
        Assert.False(Find("ShieldEffect").activeSelf);
        Wait(10.1f);
        // About 15 s after activation the button is usable again and its ready particles play.
        Assert.True(Get<Button>("Ability0").enabled);
        Assert.True(Child("Ability0", 1).transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void EndlessMagnetSpendsNothingAndPullsTheCoinsWithinAHundred()
    {
        // Speed stays 0, so the ball does not move and distances are measured from its starting
        // point.
        Running();
        var ball = Find("Ball").transform.position;
        var near = Object.Instantiate(Find("Coin"));
        var far = Object.Instantiate(Find("Coin"));
        near.transform.position = ball + new Vector3(0, 0, 50);
        far.transform.position = ball + new Vector3(0, 0, 150);
        Control.MagnetAbilityPowerOnEndless();
        Assert.True(Spawn.magnetbool);
        Wait(0.25f);
        // The coin 50 ahead closes 10 units in a quarter second, while the one 150 ahead stays
        // put.
        Assert.InRange(Vector3.Distance(near.transform.position, ball), 39.5f, 40.5f);
        Assert.Equal(150, Vector3.Distance(far.transform.position, ball), 2);
        // The endless variant leaves the magnet stock untouched.
        Assert.Equal(0, PlayerPrefs.GetInt("magnets"));
    }

    [Fact]
    public void StopTimeHalvesTheSpeedAndMovesTheCameraUntilItEndsOrIsReset()
    {
        Running(40);
        var camera = Get<FollowCamera>("MainCamera");
        Control.StopTimeAbilityPowerOnEndless();
        // Stop time halves the run speed from 40 to 20 and moves the camera offset and the shield
        // effect's first child.
        Assert.Equal(20, Control.MoveSpeed);
        Assert.Equal(new Vector3(0, 6, -8), camera.offsetPosition);
        Assert.Equal(new Vector3(0, 1.96f, -5.4f), Child("ShieldEffect", 0).transform.localPosition);
        Wait(5.1f);
        // After 5.1 s the speed and camera offset are restored.
        Assert.Equal(40, Control.MoveSpeed);
        Assert.Equal(new Vector3(0, 5, -2), camera.offsetPosition);
        Control.StopTimeAbilityPowerOnEndless();
        // A second activation cut short by the reset call also restores speed and camera at once.
        Control.resetspeedfromstoptime();
        Assert.Equal(40, Control.MoveSpeed);
        Assert.Equal(new Vector3(0, 5, -2), camera.offsetPosition);
    }

    [Fact]
    public void ResetsPutAnAbilityBackAndAnExtraLifeIsUsedBeforeTheGameIsOver()
    {
        Running();
        Control.ShieldAbilityPowerOnEndless();
        Wait(1);
        Control.ResetShield1Ability2();
        Control.rexetvalues();
        // After the shield and value resets, Ability3 is full and enabled and the shield effect is
        // off.
        Assert.True(Get<Image>("Ability3").fillAmount == 1 && Get<Button>("Ability3").enabled);
        Assert.False(Find("ShieldEffect").activeSelf);
        Control.extralifebool = true;
        Control.ExraLifeOnOff();
        Assert.True(Find("ExtraLifeEffect").activeSelf && Find("ExtraLifeCanvas").activeSelf);
        Wait(1.1f);
        Assert.False(Find("HeartGlow").activeSelf);
        Hit("Block0");
        // The extra life absorbs a block hit: no game over, and the flag is spent.
        Assert.False(Find("GameOver").activeSelf || Control.extralifebool);
        Assert.True(Find("Flash").activeSelf);
        Wait(1.1f);
        Assert.False(Find("ExtraLifeEffect").activeSelf || Find("ExtraLifeCanvas").activeSelf);
        Control.ResetExtraLife();
        Assert.False(Find("Flash").activeSelf);
        // ResetExtraLife hides the flash and lights the heart glow again.
        Assert.True(Find("HeartGlow").activeSelf);
        Control.extraboff();
        Hit("Block0");
        // With the extra life switched off, the next block hit ends the game with effect8.
        Assert.True(Find("GameOver").activeSelf);
        Assert.Equal("effect8", LastEffect);
    }

    [Fact]
    public void TrackSegmentsStagesCoinsAndTheFirstBlocks()
    {
        Game();
        Spawn.GenerateFirstBlocks();
        var first = Find("FirstBlocks").transform;
        // The opening blocks sit every 50 units from 0 to 200, each within 3 of the centre line.
        Assert.Equal(new[] { 0f, 50, 100, 150, 200 }, first.children.Select(c => c.localPosition.z));
        Assert.All(first.children, c => Assert.InRange(c.localPosition.x, -3, 3));
        Hit("SpawnNext0");
        // The first spawn marker moves to stage 1 with 7 blocks and 35 coins in the second block
        // and coin groups.
        Assert.Equal((1, 1, 0), (Spawn.i, Spawn.randomnumber, Spawn.previous));
        Assert.Equal(7, Find("Blocks1").transform.childCount);
        Assert.Equal(35, Find("Coins1").transform.childCount);
        Hit("SpawnNext1");
        // After two spawns Segment0 lies 622 beyond the restart position -49874 checked at the
        // end.
        Assert.Equal(-49563 + 311, Find("Segment0").transform.position.z);
        Assert.Equal(2, Spawn.i);
        var coin = Child("Coins1", 0);
        Engine.Trigger(Find("Ball"), coin);
        // A coin pickup adds one gold, updates the label, plays the coin sound and particles, and
        // hides the coin's second child.
        Assert.Equal(1, Gold);
        Assert.Equal("1", Get<Text>("GoldLabel").text);
        Assert.Equal("coin", Get<AudioSource>("Ball").oneShots.Single().name);
        Assert.True(Get<ParticleSystem>("CoinParticle").isPlaying);
        Assert.False(coin.transform.GetChild(1).gameObject.activeSelf);
        Hit("Dc0");
        Engine.Frame();
        // Hitting Dc0 clears the coin group after one frame.
        Assert.Equal(0, Find("Coins1").transform.childCount);
        Hit("FirstEnd");
        Assert.False(Find("FirstEnd").activeSelf);
        Wait(2.1f);
        Assert.False(Find("FirstBlocks").activeSelf);
        // About two seconds after FirstEnd the opening blocks are hidden and 4 of their 5 children
        // remain.
        Assert.Equal(4, first.childCount);
        Spawn.distancecountplusbool = true;
        Wait(1);
        // With counting on, the distance counter reaches 50 after one second.
        Assert.Equal(50, Spawn.DistanceCount);
        Spawn.ResetDistanceToZero();
        Spawn.Restart();
        Spawn.restartloc();
        Engine.Frame();
        Assert.Equal("0", Spawn.DistanceCountText.text);
        // Restart returns the stage indices, the distance text and the block groups to their
        // start.
        Assert.Equal((0, 0, 0), (Spawn.i, Spawn.randomnumber, Spawn.previous));
        Assert.True(Find("FirstEnd").activeSelf && Find("FirstBlocks").activeSelf);
        Assert.Equal(0, first.childCount + Find("Blocks0").transform.childCount + Find("Blocks1").transform.childCount);
        Assert.Equal(-49874, Find("Segment0").transform.position.z);
    }

    [Fact]
    public void StageSeventeenWrapsToThreeWithItsLayout()
    {
        Game();
        Spawn.i = 16;
        Hit("SpawnNext0");
        // Stage 16 plus one spawn gives stage 3 rather than 17.
        Assert.Equal(3, Spawn.i);
        var blocks = Find("Blocks1").transform;
        Assert.Equal(8, blocks.childCount);
        // Stage 3's layout has 8 blocks, three of them Block7 copies.
        Assert.Equal(3, blocks.children.Count(b => b.name == "Block7(Clone)"));
    }

    [Fact]
    public void MenuMusicThenLocationMusicAndEffects()
    {
        Game();
        var audio = Get<AudioPlayScript>("Audio");
        // The menu track is one of two clips, so either name is accepted.
        Assert.Contains(audio.music.clip.name, new[] { "1", "4" });
        Assert.True(audio.music.isPlaying);
        audio.PlayMusic(1);
        audio.PlayMusic(9);
        // With two PlayMusic calls in a row, only the last one decides the clip.
        Assert.Equal("3", audio.music.clip.name);
        audio.PlayAudioEffects(2);
        Assert.Equal("effect2", LastEffect);
        audio.StopAudioM();
        Assert.False(audio.music.isPlaying);
    }

    [Fact]
    public void AdsMuteAndUnmuteButLeaveAChannelThePlayerSwitchedOff()
    {
        Game();
        var audio = Get<AudioPlayScript>("Audio");
        Ad.Interstitial.Show();
        // A showing interstitial mutes the music, the sounds and the ball's own audio.
        Assert.True(audio.music.mute && audio.sounds.mute && Get<AudioSource>("Ball").mute);
        Ad.Close();
        Assert.False(audio.music.mute || audio.sounds.mute);
        // The player switches music off, so closing the next ad must leave it muted.
        Main.MusicOnOff();
        Ad.RewardedVideo.Show();
        Assert.True(audio.sounds.mute);
        Ad.Close();
        Assert.True(audio.music.mute);
        Assert.False(audio.sounds.mute);
        Input.keys.Add(KeyCode.Q);
        Engine.Frame();
        // Q mutes the sounds and W unmutes them, with music still off.
        Assert.True(audio.sounds.mute);
        Input.keys.Clear();
        Input.keys.Add(KeyCode.W);
        Engine.Frame();
        Assert.False(audio.sounds.mute);
        Assert.True(audio.music.mute);
    }

    [Fact]
    public void AlertShowsAnAdOnlyOnceTheWindowHasPassedSinceTheLast()
    {
        Game();
        var ads = Get<ControlShowADS>("Ads");
        Ad.Interstitial.Show();
        Ad.Close();
        ControlShowADS.EventCallAlert();
        // Right after an ad closes, an alert shows nothing.
        Assert.False(Ad.Interstitial.showing);
        Wait(30.1f);
        ControlShowADS.EventCallAlert();
        // Once 30.1 s have passed, the alert shows an interstitial.
        Assert.True(Ad.Interstitial.showing);
        Ad.Close();
        Wait(30.1f);
        ads.TEST = false;
        ControlShowADS.EventCallAlert();
        ads.TEST = true;
        Ad.Banner.DisableAd();
        Wait(30.1f);
        ControlShowADS.EventCallAlert();
        // With ads disabled, even an alert past the window shows nothing.
        Assert.False(Ad.Interstitial.showing);
    }

    [Fact]
    public void TabletLayoutOnlyOnAnIPad()
    {
        Game();
        // On the default device the gold effect and the camera bloom are on.
        Assert.True(Find("GoldEffect").activeSelf && Get<FastMobileBloom>("MainCamera").enabled);
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "iPad13,1");
        Game();
        // An iPad model turns both off and moves or resizes several UI elements.
        Assert.False(Find("GoldEffect").activeSelf || Get<FastMobileBloom>("MainCamera").enabled);
        Assert.Equal(new Vector3(-9.2f, 10, 0), Find("CameraViewUI").transform.localPosition);
        Assert.Equal(0.17f, Get<ParticleSystem>("RemoveAdsSparks").main.startSize);
        Assert.Equal(0.265f, Get<ParticleSystem>("PlaySparks").main.startSize);
        Assert.False(Find("SelectBorder").activeSelf);
        Assert.Equal(300, Find("NoInternetIcon").transform.localPosition.y);
    }
}
