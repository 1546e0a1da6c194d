using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using AMEvents;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's global state, so each starts from a clean one: no scene, empty
/// PlayerPrefs, the scripts' static fields and the ad service as at a first start, and no network
/// (WWW goes to a closed port on this machine).
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Environment.ProcessId + ".txt"));
        Scenes.Register();
    }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:9");
        Environment.SetEnvironmentVariable("DEVICE_MODEL", "Phone");
        PlayerPrefs.DeleteAll();
        Engine.later.Clear();
        (Time.timeScale, Input.mouseDown, Input.acceleration) = (1, false, Vector3.zero);
        Input.keys.Clear();
        (ChooseLocation.indexlocation, ChooseLocation.inchooselocationmenu, CorrectChooseLocation.correctchooselocbool) = (0, true, true);
        (Shop.isInitialized, Shop.m_Controller, Shop.OnBuy, Shop.OnRestore) = (false, null, null, null);
        (EveryDayBonus.worldTime, EveryDayBonus.LastBonusDateTime) = (null, DateTime.MinValue);
        (MainScriptUpgradeChooseBall.musiconoffbool, MainScriptUpgradeChooseBall.soundsonoffbool) = (false, false);
        foreach (var t in new[] { typeof(Ad), typeof(Ad.Interstitial), typeof(Ad.RewardedVideo), typeof(Ad.Banner) })
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(null, f.FieldType == typeof(bool) ? false : null);
    }

    /// <summary>Loads the game scene and runs its first frame.</summary>
    protected static void Game()
    {
        Engine.Load(2);
        Engine.Frame();
    }

    /// <summary>A run's end as the game does it: ControlBall.rel, the start screen, then scene 2 again.</summary>
    protected static void Reload()
    {
        Control.rel();
        Wait(11.2f);
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    protected static GameObject Child(string name, int index) => Engine.Find(name).transform.GetChild(index).gameObject;
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static int Gold => PlayerPrefs.GetInt("gold");
    protected static MainScriptUpgradeChooseBall Main => Get<MainScriptUpgradeChooseBall>("Main");
    protected static SpawnMazesControlMotion Spawn => Get<SpawnMazesControlMotion>("Ball");
    protected static ControlBall Control => Get<ControlBall>("BallRig");
    protected static Shop ShopScript => Get<Shop>("Shop");

    /// <summary>What the game logs while the action runs.</summary>
    protected static string Log(Action action)
    {
        var (old, log) = (Console.Out, new StringWriter());
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>The stand-in web server on a free port of this machine, with WWW pointed at it.</summary>
    protected static System.Net.HttpListener Online()
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:" + port);
        return WebServer.Start(port);
    }
}
