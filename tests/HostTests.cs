/*
 * Drives the game through Program.Execute with space-split commands, checking that each reaches
 * its scene object and that unknown objects, methods, fields and commands answer with one line of
 * text.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
    static string Run(string line) => Program.Execute(line.Split(' '));

    [Fact]
    public void TypedCommandsReachTheScenesObjectsAndUnknownOnesAreReported()
    {
        Engine.Load(0);
        // The start screen needs 11.1 seconds to load the game scene, and the interstitial it
        // shows then has to be closed.
        Run("wait 11.1");
        Run("ad close");
        Assert.Equal("", Run("call Main GoldPlus 5"));
        Assert.Contains("text=\"5\"", Run("show GoldLabel"));
        Run("set BallRig MoveSpeed 12.5");
        Assert.Equal(12.5f, Control.MoveSpeed);
        Run("hit Ball FirstEnd");
        Assert.False(Find("FirstEnd").activeSelf);
        Assert.StartsWith("SpawnNext1 active=True", Run("show Segment1/3"));
        Run("key LeftArrow");
        Assert.True(Input.GetKey(KeyCode.LeftArrow));
        Run("key LeftArrow up");
        Assert.False(Input.GetKey(KeyCode.LeftArrow));
        Assert.Equal("no object Nobody\n", Run("call Nobody Run"));
        Assert.Equal("no method Fly on Main\n", Run("call Main Fly"));
        Assert.Equal("no field speed on Main\n", Run("set Main speed 1"));
        Assert.Equal("unknown command jump\n", Run("jump"));
    }
}
