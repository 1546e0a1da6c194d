/*
 * Checks the scene's helper scripts: the follow and menu cameras, the motion scripts, contact
 * reactions, the loading cover, the mobile control rig and the object pool. Vector results are
 * compared with Near, which accepts a small distance instead of exact equality.
 */
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class SceneTests : GameTest
{
    /// <summary>
    /// Passes when the two vectors are less than within apart (0.01 by default), and the failure
    /// message prints both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual);

    [Fact]
    public void CameraFollowsAndLooksAtTheBallTheMenuCameraSwaysAndTheMatrixIsSet()
    {
        Game();
        var camera = Find("MainCamera").transform;
        var target = Find("Container").transform;
        Wait(5);
        // After five seconds the camera sits at offset (0, 5, -2) in the target's local space and
        // faces the target.
        Near(target.TransformPoint(new Vector3(0, 5, -2)), camera.position, 0.05f);
        Near((target.position - camera.position).normalized, camera.rotation * Vector3.forward);
        Assert.Equal(Camera.main.cameraToWorldMatrix, Shader.GetGlobalMatrix("_Camera2World"));
        Find("BallRig").transform.localRotation = Quaternion.Euler(0, 90, 0);
        // The private offset space is switched to World by reflection, so after the rig turns 90
        // degrees the offset is applied along world axes.
        typeof(FollowCamera).GetField("offsetPositionSpace", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Get<FollowCamera>("MainCamera"), Space.World);
        Wait(5);
        Near(target.position + new Vector3(0, 5, -2), camera.position, 0.05f);
        var t = Time.time;
        // The menu camera yaws 30 degrees per second and pitches by 80 times sin(0.37 t).
        Near(Quaternion.AngleAxis(t * 30, Vector3.up) * Quaternion.AngleAxis(Mathf.Sin(t * 0.37f) * 80, Vector3.right) * Vector3.forward,
            Find("MenuCamera").transform.rotation * Vector3.forward);
    }

    [Fact]
    public void SceneMotionScriptsMoveTheirObjects()
    {
        var start = Time.time;
        Game();
        var orbit = Find("Orbiter").transform;
        var random = Find("RandomSphere").transform.position;
        var spin = Find("Spinner").transform;
        var turned = spin.rotation;
        Find("Upright").transform.rotation = Quaternion.Euler(10, 20, 30);
        Wait(1.5f);
        // The expected spin assumes Wait(1.5f) runs 75 frames, each turning 1 degree on every
        // axis.
        for (var n = 0; n < 75; n++) turned *= Quaternion.Euler(1, 1, 1);
        var t = Time.time;
        Assert.Equal(Mathf.PingPong(t, 5) + 6, Find("SphereUpDown").transform.localPosition.y, 3);
        Near(new Vector3(Mathf.PingPong(t, 0.5f) + 1, Mathf.PingPong(t, 0.5f) + 1, 0), Find("HeartBeat").transform.localScale);
        Assert.InRange(Vector3.Distance(random, Find("RandomSphere").transform.position), 0.0001f, 2);
        Near(turned * Vector3.forward, spin.rotation * Vector3.forward);
        Assert.Equal(10, Vector3.Distance(orbit.position, Find("OrbitPivot").transform.position), 3);
        // The orbiter keeps radius 10 about its pivot and sweeps 5 degrees per second.
        Near(Quaternion.Euler(0, 5 * (t - start), 0) * new Vector3(10, 0, 0), orbit.position);
        Near(Quaternion.Euler(0, 180 * (t - start), 0) * Vector3.forward, Child("SelfSpinner", 0).transform.rotation * Vector3.forward);
        Assert.InRange(Find("Mover").transform.localPosition.y, 0.01f, 5);
        var ball = Find("Ball").transform.position;
        Near(ball + new Vector3(0, 10, -5), Find("Light").transform.position);
        Near(ball, Find("BallParticles").transform.position);
        // The Upright object is forced back to no rotation whatever it was set to.
        Assert.Equal(Quaternion.identity, Find("Upright").transform.rotation);
        Time.timeScale = 0;
        Wait(0.1f);
        // With timeScale 0 the pause particles still advance 0.1 s, so they run on unscaled time.
        Assert.Equal(0.1f, Get<ParticleSystem>("PauseParticles").time, 3);
    }

    [Fact]
    public void ContactReactionsAndTheLoadingCover()
    {
        Game();
        var block = Object.Instantiate(Find("Block3"));
        var log = Log(() => Engine.Trigger(Find("Ball"), block));
        Assert.True(block.GetComponent<Animation>().isPlaying);
        // Hitting a block plays its animation and logs "lalala".
        Assert.Contains("lalala", log);
        Find("LoadBlack").SetActive(true);
        Get<CloseBlackLoad>("LoadBlack").closeit();
        Assert.False(Find("LoadBlack").activeSelf);
    }

    [Fact]
    public void MobileControlRigSwitchesItsChildrenOnAndTheScrollbarSetsTheAxis()
    {
        Game();
        Assert.True(Find("Scrollbar").activeSelf);
        Assert.NotNull(EventSystem.current);
        Assert.NotNull(Find("EventSystem").GetComponent<StandaloneInputModule>());
        Get<InputAxisScrollbar>("Scrollbar").HandleInput(0.75f);
        // A scrollbar value of 0.75 yields 0.5 on the Horizontal axis, as a 0..1 value rescaled to
        // -1..1 would (0.75 × 2 - 1).
        Assert.Equal(0.5f, CrossPlatformInputManager.GetAxis("Horizontal"));
    }

    [Fact]
    public void PoolHandsOutItsCopiesTakesThemBackAndGrowsWhenEmpty()
    {
        Game();
        var pool = new Pooler(Find("Coin"), 2);
        var copies = System.Linq.Enumerable.Count(Engine.objects, o => o.name == "Coin(Clone)");
        // Building the pool creates two inactive copies up front.
        Assert.Equal(2, copies);
        var a = pool.Get(new Vector3(1, 2, 3), Quaternion.identity);
        Assert.True(a.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), a.transform.position);
        a.transform.SetParent(Find("Coins0").transform);
        pool.Free(a);
        // Free detaches the copy from its parent and deactivates it.
        Assert.Null(a.transform.parent);
        Assert.False(a.activeSelf);
        // A freed copy is handed out again.
        Assert.Same(a, pool.Get());
        pool.Get();
        pool.Get();
        // Asking for three copies from a pool of two creates one more.
        Assert.Equal(3, System.Linq.Enumerable.Count(Engine.objects, o => o.name == "Coin(Clone)"));
    }
}
