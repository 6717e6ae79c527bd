/*
 * Attaches each small gameplay script to bare objects and checks its effect through time scale,
 * transforms, input, UI values and the captured log. Frames steps the scene in fixed slices, so
 * some tests pass a shorter frame to watch easing or scrolling step by step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each small script on an object as a scene would hold it.</summary>
public class SmallScriptTests : SceneTest
{
    [Fact]
    public void PauseStopsTimeAndInvokesAndASecondPressResumes()
    {
        // Starts at 0.5 so the first frame shows the scene setting the time scale back to 1.
        Time.timeScale = 0.5f;
        Pause pause = Make("Pause").AddComponent<Pause>();
        TimerScript timer = Make("Timer").AddComponent<TimerScript>();
        timer.timeLeft = 10;
        Make("Enemy").AddComponent<LookToEnemy>().Target_Enemy = Make("Target").transform;
        Frames(0.1f);
        Assert.Equal(1, Time.timeScale);

        pause.PauseButton();
        Assert.Equal(0, Time.timeScale);
        float left = timer.timeLeft;
        // While paused, ten seconds of frames leave timeLeft unchanged and the Enemy still
        // findable. After resuming, 0.1 seconds before the pause plus 5.2 after passes the roughly
        // five seconds LookToEnemy stays active, so Find no longer returns it, and the timer has
        // run again.
        Frames(10);
        Assert.Equal(left, timer.timeLeft);
        Assert.NotNull(GameObject.Find("Enemy"));

        pause.PauseButton();
        Assert.Equal(1, Time.timeScale);
        Frames(5.2f);
        Assert.Null(GameObject.Find("Enemy"));
        Assert.True(timer.timeLeft < left);
    }

    [Fact]
    public void ArrowTextureScrollsByAHundredthEveryTenthOfASecond()
    {
        Renderer arrow = Make("Arrow").AddComponent<Renderer>();
        arrow.gameObject.AddComponent<ArrowScript>();
        Frames(0.05f, 0.05f);
        Assert.Equal(-0.02f, arrow.material.mainTextureOffset.x, 4);
        Frames(0.95f, 0.05f);
        Assert.Equal(-0.11f, arrow.material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void LookToEnemyFacesAndCirclesItsTargetThenSwitchesOff()
    {
        LookToEnemy enemy = Make("Enemy").AddComponent<LookToEnemy>();
        enemy.Target_Enemy = Make("Target").transform;
        enemy.Target_Enemy.position = new Vector3(0, 0, 10);
        enemy.speed = 2;
        // After one 0.1 second frame the enemy faces +z toward the target and has moved 0.2 along
        // x, which is speed 2 times the frame.
        Frames(0.1f);
        Vector3 facing = enemy.transform.rotation * Vector3.forward;
        Assert.Equal((0f, 1f), ((float)Math.Round(facing.x, 4), (float)Math.Round(facing.z, 4)));
        Assert.Equal(0.2f, enemy.transform.position.x, 4);
        // The enemy is still active at 4.8 seconds and inactive by 5.1.
        Frames(4.7f);
        Assert.True(enemy.gameObject.activeSelf);
        Frames(0.3f);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingAPlaysTheClap()
    {
        Animator animator = Make("Fan").AddComponent<Animator>();
        animator.gameObject.AddComponent<anim>();
        // Half a second without input must leave the animator with no state played.
        Frames(0.5f);
        Assert.Null(animator.playedState);
        Input.Press(KeyCode.A);
        Frames(0.1f);
        Assert.Equal("Clap", animator.playedState);
    }

    [Fact]
    public void TimerCountsDownToExactlyZeroThenTimeIsUp()
    {
        GameObject clock = Make("Clock");
        TimerScript timer = clock.AddComponent<TimerScript>();
        timer.timeLeft = 1;
        clock.AddComponent<checK_Time_>();
        // With one second left, 0.9 seconds of frames stay above zero without TimeUP; 0.3 more
        // must land timeLeft on exactly 0, not below, and log TimeUP.
        Frames(0.9f);
        Assert.True(timer.timeLeft > 0);
        Assert.DoesNotContain("TimeUP", Log);
        Frames(0.3f);
        Assert.Equal(0, timer.timeLeft);
        Assert.Contains("TimeUP", Log);
    }

    [Fact]
    public void LeverEasesBackToTheMiddleAfterReleaseUntilThePress()
    {
        UIScrollBar lever = Make("Lever").AddComponent<UIScrollBar>();
        lever.gameObject.AddComponent<leftrightcontrol>();
        lever.value = 1;
        Input.Press(KeyCode.Mouse0);
        // Frames here are 0.02 seconds long. A held mouse button keeps the lever at 1. Two frames
        // after release it reads 0.82, which matches closing a fifth of the gap to 0.5 each frame
        // (1, 0.9, 0.82), and pressing again holds it there.
        Frames(0.1f, 0.02f);
        Assert.Equal(1, lever.value);
        Input.Release(KeyCode.Mouse0);
        Frames(0.04f, 0.02f);
        Assert.Equal(0.82f, lever.value, 4);
        Input.Press(KeyCode.Mouse0);
        Frames(0.1f, 0.02f);
        Assert.Equal(0.82f, lever.value, 4);
    }

    [Fact]
    public void SpeedShowsTheBodysSpeedRounded()
    {
        GameObject car = Make("Car");
        // The magnitude is sqrt(9 + 6.25), about 3.9, which is expected to show rounded as 4.
        car.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, -2.5f);
        speed_Test speed = car.AddComponent<speed_Test>();
        speed.Display_Speed = Make("SpeedText").AddComponent<Text>();
        Frames(0.1f);
        Assert.Equal("4", speed.Display_Speed.text);
    }

    [Fact]
    public void TriggersReactOnlyToMotion()
    {
        GameObject zone = Make("Zone");
        Collision_Cam_Move camMove = zone.AddComponent<Collision_Cam_Move>();
        camMove.cam2 = Make("Cam2");
        camMove.cam2.SetActive(false);
        passRoler pass = zone.AddComponent<passRoler>();
        pass.roler_pass = Make("Roller");
        Animator roller = pass.roler_pass.AddComponent<Animator>();
        roller.enabled = false;
        zone.AddComponent<Walk>();

        // A Hit collider changes neither target but still logs Entered; only a motion-tagged
        // collider activates cam2 and enables the roller's Animator.
        zone.SendMessage("OnTriggerEnter", Make("Rock", tag: "Hit").AddComponent<BoxCollider>());
        Assert.False(camMove.cam2.activeSelf || roller.enabled);
        Assert.Contains("Entered", Log);
        zone.SendMessage("OnTriggerEnter", Make("Cart", tag: "motion").AddComponent<BoxCollider>());
        Assert.True(camMove.cam2.activeSelf && roller.enabled);
    }

    [Fact]
    public void Update1SwapsTheCarts()
    {
        Debug1 swap = Make("Swap").AddComponent<Debug1>();
        swap.SelectCart = Make("NewCart");
        swap.SelectCart.SetActive(false);
        swap.old = Make("OldCart");
        swap.Update1();
        Assert.True(swap.SelectCart.activeSelf);
        Assert.False(swap.old.activeSelf);
    }
}
