/*
 * Builds the Gameplay cart and its riders, sends it trigger messages the way physics would, and
 * checks crashes, payouts and animations through TrackCart, the object tree, PlayerPrefs and the
 * level asked for. TrackCart.movementvalue is static and shared, so Ride sets it before building,
 * and several tests change it mid-test to cross a speed threshold. DemoCart and CartArrived are
 * built on their own objects.
 */
using System;
using UnityEngine;
using Xunit;
using ZenFulcrum.Track;

/// <summary>The Gameplay scene's cart, as CrashScript, DemoCart and CartArrived see it.</summary>
public class RideTests : SceneTest
{
    GameObject cart, mainCamera, stopFollow, ambience;
    Animator man, fem;
    CrashScript crash;

    /// <summary>
    /// The cameras start as children of the cart at fixed offsets, so the tests can see a crash
    /// detach them and check where they are left.
    /// </summary>
    void Ride(float movement)
    {
        TrackCart.movementvalue = movement;
        ambience = Make("BGA");
        man = Make("AnimMan").AddComponent<Animator>();
        fem = Make("AnimFem").AddComponent<Animator>();
        cart = Make("Cart");
        cart.AddComponent<TrackCart>();
        cart.AddComponent<Rigidbody>();
        mainCamera = Make("Main camera", cart);
        mainCamera.transform.position = new Vector3(0, 2, -5);
        stopFollow = Make("StopFollow", cart);
        stopFollow.transform.position = new Vector3(3, 1, -4);
        LookCamera look = stopFollow.AddComponent<LookCamera>();
        look.target = cart.transform;
        // The follower's LookCamera starts disabled; the Shit test expects it to be switched on
        // once StopFollow is detached.
        look.enabled = false;
        crash = cart.AddComponent<CrashScript>();
        crash.AnimMan = man.gameObject;
        crash.AnimFem = fem.gameObject;
        crash.stop_Follow = stopFollow;
        crash.Levelcoins = new[] { 50, 80 };
        Frames(0.1f);
    }

    static Collider Obstacle(string name, string tag = "Untagged")
    {
        return Make(name, tag: tag).AddComponent<BoxCollider>();
    }

    [Fact]
    public void HitCrashesAMovingCartLeavesTheCameraAndEndsTheLevel()
    {
        // At movementvalue 0 a Hit changes nothing: the cart keeps running and no level is asked
        // for, even after three seconds.
        Ride(0);
        cart.SendMessage("OnTriggerEnter", Obstacle("Rock", "Hit"));
        Frames(3);
        Assert.True(cart.GetComponent<TrackCart>().enabled);
        Assert.Null(Application.loadedLevelName);

        // At 4 the same hit stops TrackCart, sets the body's z velocity to 500, clears
        // LevelResults and unparents the main camera.
        TrackCart.movementvalue = 4;
        PlayerPrefs.SetInt("LevelResults", 1);
        cart.SendMessage("OnTriggerEnter", Obstacle("Rock", "Hit"));
        Assert.False(cart.GetComponent<TrackCart>().enabled);
        Assert.Equal(500f, cart.GetComponent<Rigidbody>().velocity.z);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelResults"));
        Assert.Null(mainCamera.transform.parent);
        // LevelComplete is expected two seconds after the crash, with the camera left at its world
        // position while the cart flies past z 900 at 500 per second.
        AskedForAfter("LevelComplete", 2);
        Assert.Equal((0f, 2f, -5f), (mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z));
        Assert.True(cart.transform.position.z > 900);
    }

    [Fact]
    public void ShitCrashesOnlyAboveHalfSpeedThenTheFollowerWatchesTheWreck()
    {
        // At exactly 0.5 a Shit obstacle does nothing and 0.6 crashes, so 0.5 itself does not
        // count.
        Ride(0.5f);
        cart.SendMessage("OnTriggerEnter", Obstacle("Mud", "Shit"));
        Assert.True(cart.GetComponent<TrackCart>().enabled);

        TrackCart.movementvalue = 0.6f;
        cart.SendMessage("OnTriggerEnter", Obstacle("Mud", "Shit"));
        Assert.False(cart.GetComponent<TrackCart>().enabled);
        // StopFollow is still on the cart 0.4 seconds after the crash and detached and facing the
        // cart by 0.7 seconds.
        Frames(0.4f);
        Assert.Equal(cart.transform, stopFollow.transform.parent);
        Frames(0.3f);
        Assert.Null(stopFollow.transform.parent);
        Assert.True(stopFollow.GetComponent<LookCamera>().enabled);
        Vector3 facing = stopFollow.transform.rotation * Vector3.forward;
        Vector3 toCart = cart.transform.position - stopFollow.transform.position;
        Assert.True((facing - toCart * (1 / toCart.magnitude)).magnitude < 0.001f);
        // This is counted from the 0.7 second mark, so LevelComplete comes about two seconds after
        // the crash.
        AskedForAfter("LevelComplete", 1.3f);
    }

    [Fact]
    public void HitendPaysTheLevelsCoinsOnceAndAdvancesTheLevel()
    {
        PlayerPrefs.SetInt("LevelSelected", 1);
        PlayerPrefs.SetInt("TotalCash", 20);
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("Levellock", 3);
        Ride(4);
        cart.SendMessage("OnTriggerEnter", Obstacle("Hitend"));
        cart.SendMessage("OnTriggerEnter", Obstacle("Hitend"));
        // Two Hitend triggers pay only once: 20 plus Levelcoins[1], which is 80, gives TotalCash
        // 100 and LevelCash 80, Level goes from 5 to 6, Levellock is raised from 3 to 6, and
        // LevelResults becomes 1.
        Assert.Equal((100, 80, 6, 6, 1), (PlayerPrefs.GetInt("TotalCash"), PlayerPrefs.GetInt("LevelCash"),
            PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Levellock"), PlayerPrefs.GetInt("LevelResults")));
        AskedForAfter("LevelComplete", 2);

        // Clearing the scene keeps PlayerPrefs, so the second ride starts from the values stored
        // by the first.
        Engine.Clear();
        PlayerPrefs.SetInt("Level", 29);
        PlayerPrefs.SetInt("Levellock", 29);
        Ride(4);
        cart.SendMessage("OnTriggerEnter", Obstacle("Hitend"));
        // From level 29 the level wraps to 0 while Levellock stays at 29.
        Assert.Equal((0, 29), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Levellock")));
    }

    [Fact]
    public void RideTriggersPlayBothAnimationsAndSwitchTheAmbience()
    {
        Ride(4);
        Assert.False(ambience.activeSelf);
        // The ambience object is inactive after Ride; the first three tags switch it on and chick
        // switches it off, and each tag also sets both riders' animation states.
        foreach ((string tag, string manState, string femState, bool ambienceOn) in new[] {
            ("dink", "A", "clap", true), ("jink", "HandShake", "A", true), ("bink", "clap", "HandShake", true), ("chick", "sitleft", "sitright", false) })
        {
            cart.SendMessage("OnTriggerEnter", Obstacle(tag, tag));
            Assert.Equal((manState, femState, ambienceOn), (man.playedState, fem.playedState, ambience.activeSelf));
        }
        crash.Reload();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void DemoCartDrivesAndCelebratesAfterAHit()
    {
        // Reset here because this static value may still hold a speed from an earlier test.
        TrackCart.movementvalue = 0;
        GameObject demo = Make("DemoCart");
        demo.AddComponent<TrackCart>();
        Rigidbody body = demo.AddComponent<Rigidbody>();
        DemoCart driver = demo.AddComponent<DemoCart>();
        driver.cam = Make("Cam", demo);
        driver.display = Make("Display");
        driver.reload = Make("Reload");
        driver.display.SetActive(false);
        driver.reload.SetActive(false);
        GameObject[] cheering = { Make("Fan1", tag: "damn"), Make("Fan2", tag: "damn") };
        foreach (GameObject fan in cheering)
        {
            fan.AddComponent<Animator>();
            fan.AddComponent<BoxCollider>().enabled = false;
        }

        // One second of Up and then half a second of Right are expected to reach z 10 and x 5,
        // which is ten units per second either way; a frame of Down then zeroes the body's
        // velocity.
        Input.Press(KeyCode.UpArrow);
        Frames(1);
        Input.Release(KeyCode.UpArrow);
        Input.Press(KeyCode.RightArrow);
        Frames(0.5f);
        Input.Release(KeyCode.RightArrow);
        Assert.Equal((5f, 10f), ((float)Math.Round(demo.transform.position.x, 3), (float)Math.Round(demo.transform.position.z, 3)));
        body.velocity = new Vector3(0, 0, 3);
        Input.Press(KeyCode.DownArrow);
        Frames(0.1f);
        Assert.Equal(0f, body.velocity.magnitude);
        Input.Release(KeyCode.DownArrow);

        demo.SendMessage("OnTriggerEnter", Obstacle("Rock", "Hit"));
        Assert.Null(driver.cam.transform.parent);
        Assert.False(demo.GetComponent<TrackCart>().enabled);
        Assert.True(driver.display.activeSelf && driver.reload.activeSelf);
        // Objects tagged damn are expected to move and turn within half a second of the hit, to
        // have their Animator off and collider on by 2.2 seconds, and then to stay put.
        Frames(0.5f);
        Assert.True(cheering[0].transform.position.y > 0.09f && cheering[1].transform.position.x < -0.09f);
        Assert.NotEqual(Quaternion.identity, cheering[0].transform.rotation);
        Frames(1.7f);
        Assert.All(cheering, fan => Assert.Equal((false, true), (fan.GetComponent<Animator>().enabled, fan.GetComponent<BoxCollider>().enabled)));
        float settled = cheering[0].transform.position.y;
        Frames(2.5f);
        Assert.Equal(settled, cheering[0].transform.position.y);
        driver.Reload();
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// A stay only counts for a motion-tagged collider while the bar's value is 0, so a nonzero bar
    /// or a damn-tagged collider leaves both UI groups up.
    /// </summary>
    [Fact]
    public void CartArrivesOnlyWithAnEmptyBarAndAMotionCollider()
    {
        CartArrived arrival = Make("Finish").AddComponent<CartArrived>();
        UISlider bar = Make("InputBar").AddComponent<UISlider>();
        arrival.Input_Bar = bar.gameObject;
        arrival.UI_Game = Make("UIGame");
        arrival.UI_Buttons = Make("UIButtons");
        bar.value = 0.3f;
        arrival.gameObject.SendMessage("OnTriggerStay", Obstacle("Cart", "motion"));
        bar.value = 0;
        arrival.gameObject.SendMessage("OnTriggerStay", Obstacle("Fan", "damn"));
        Frames(2);
        Assert.True(arrival.UI_Game.activeSelf && arrival.UI_Buttons.activeSelf);
        Assert.Null(Application.loadedLevelName);

        // The first stay that counts hides both UI groups. LevelComplete follows about a second
        // later, and a repeated stay must not schedule a second load.
        arrival.gameObject.SendMessage("OnTriggerStay", Obstacle("Cart", "motion"));
        Assert.False(arrival.UI_Game.activeSelf || arrival.UI_Buttons.activeSelf);
        Frames(0.1f);
        arrival.gameObject.SendMessage("OnTriggerStay", Obstacle("Cart", "motion"));
        AskedForAfter("LevelComplete", 0.9f);
        Frames(1);
        Assert.Single(Log.Split('\n'), line => line.Contains("LoadLevel LevelComplete"));
        Assert.DoesNotContain("Error", Log);
    }
}
