/*
 * xUnit tests that load the example's levels, run frames with keys held or call handlers and send
 * messages directly, and then assert on positions, velocities, animator flags, the played clip and
 * which objects are active. They share the engine's static state, so nearly every test begins by
 * loading a level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartLoadsLevelOne()
    {
        Load(0);
        Click("Start");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void AboutOpensAndCloseHidesThePanel()
    {
        Load(0);
        Click("About");
        Assert.NotNull(Find("Close"));
        Click("Close");
        Assert.Null(Find("AboutPanel"));
    }

    [Fact]
    public void SoundManagerIsKeptAndTheReloadedMenusCopyDestroysItself()
    {
        // Unlike the others, this test takes the manager before any Load and expects that same
        // object to be the only one tagged "Scenemanager" after a round trip through level 1.
        var manager = Find("SceneManager");
        Load(1);
        Load(0);
        Assert.Same(manager, Application.objects.Single(o => o.tag == "Scenemanager"));
    }

    [Fact]
    public void RKeyReloadGameAndCutsceneReloadGoBackToTheMenu()
    {
        Load(1);
        Frames(1, KeyCode.R);
        Assert.Equal(0, Application.loadedLevel);
        Load(1);
        Of<reload>("CamZone").reloadGame();
        Assert.Equal(0, Application.loadedLevel);
        Load(2);
        Find("Cutscene").SendMessage("reload");
        Assert.Equal(0, Application.loadedLevel);
    }
}

public class PlayerTests : Play
{
    static Rigidbody2D Body => Of<Rigidbody2D>("Player");

    static Animator Animator => Of<Animator>("Player");

    [Fact]
    public void KeysRunAndJumpFromTheGround()
    {
        Load(1);
        Frames(1, KeyCode.A);
        // Run speed is 5 either way, and with no key the horizontal speed is back to 0 after one
        // frame.
        Assert.Equal(-5, Body.velocity.x);
        Assert.True(Animator.GetBool("Run"));
        Assert.True(Of<SpriteRenderer>("Player").flipX);
        Frames(1, KeyCode.D);
        Assert.Equal(5, Body.velocity.x);
        Assert.False(Of<SpriteRenderer>("Player").flipX);
        Frames(1);
        Assert.Equal(0, Body.velocity.x);
        Assert.False(Animator.GetBool("Run"));
        Assert.True(Animator.GetBool("Grounded"));
        Frames(1, KeyCode.W);
        // 400 of force times 1/60 gives 6.67 up; with gravity 9.81 the flight lasts about 2 × 6.67
        // / 9.81 ≈ 1.36 s, some 82 frames, so the player is airborne after 30 and down again
        // within 90.
        Assert.Equal(400 / 60f, Body.velocity.y, 3);
        Assert.True(Animator.GetBool("Jump"));
        Assert.Equal("jump", Sound.played.name);
        Frames(30);
        Assert.False(Animator.GetBool("Grounded"));
        Frames(60);
        Assert.True(Animator.GetBool("Grounded"));
    }

    [Fact]
    public void NoJumpInMidAir()
    {
        Load(1);
        Frames(1, KeyCode.W);
        Frames(10);
        // Eleven frames after the jump the body still rises, losing 9.81/60 ≈ 0.16 a frame, so a
        // jump in mid-air would show as a rise in speed instead of a fall.
        float rising = Body.velocity.y;
        Frames(1, KeyCode.W);
        Assert.True(Body.velocity.y < rising);
    }

    [Fact]
    public void OnScreenControlsMoveWhileHeldAndStopOnUpOrExit()
    {
        Load(1);
        Of<PlayerInput>("Left").OnPointerDown(null);
        Frames(10);
        Assert.Equal(-5, Body.velocity.x);
        Of<PlayerInput>("Left").OnPointerUp(null);
        // Releasing stops the player without a frame, and an exit before any frame means no
        // movement at all.
        Assert.Equal(0, Body.velocity.x);
        Of<PlayerInput>("Right").OnPointerDown(null);
        Of<PlayerInput>("Right").OnPointerExit(null);
        Frames(1);
        Assert.Equal(0, Body.velocity.x);
        Of<PlayerInput>("Jump").OnPointerDown(null);
        Assert.Equal(400 / 60f, Body.velocity.y, 3);
    }

    [Fact]
    public void LockedPlayerIgnoresTheOnScreenControls()
    {
        Load(1);
        Of<PlayerController>("Player").enabledControl = false;
        Of<PlayerInput>("Right").OnPointerDown(null);
        Frames(5);
        Assert.Equal(0, Body.velocity.x);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DeadRegionFreezesThePlayerAndReloadsTheLevel(bool trigger)
    {
        Load(1);
        Of<Collider2D>("Spikes").isTrigger = trigger;
        var player = Find("Player");
        // From 21 the player's right edge at 21.5 is 0.5 short of the spikes at 22; at 5/60 a
        // frame it meets them after about seven frames, well within 20, and the theory covers both
        // the trigger and the solid-box message.
        Put("Player", 21, 0.5f);
        Frames(20, KeyCode.D);
        Assert.True(Animator.GetBool("Hurt"));
        Assert.False(Of<PlayerController>("Player").enabledControl);
        Assert.Equal(0, Body.gravityScale);
        Assert.Equal((0f, 0f), (Body.velocity.x, Body.velocity.y));
        Assert.Equal("death", Sound.played.name);
        Frames(90);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(player, Find("Player"));
    }

    [Fact]
    public void RightBoundarySwitchesSectionsAndJKeyLeavesTheLevel()
    {
        Load(1);
        Put("Player", 58, 0.5f);
        // The right edge at 58.5 is one unit from the boundary box at 59.5, about 13 frames at
        // 5/60 a frame.
        Frames(30, KeyCode.D);
        Assert.Null(Find("Section1"));
        Assert.NotNull(Find("Section2"));
        Frames(1, KeyCode.J);
        Assert.Equal(2, Application.loadedLevel);
    }
}

public class TriggerTests : Play
{
    [Fact]
    public void CamZoneShrinksThePlayerWithTheCamSoundAndLeavingRestoresIt()
    {
        Load(1);
        // At 5 the player overlaps the zone in the next physics step; back at 0 its right edge is
        // clear of the zone's left edge at 4, so the exit comes.
        Put("Player", 5, 0.5f);
        Frames(1);
        Assert.Equal("cam", Sound.played.name);
        Assert.Equal(0.5f, Find("Player").transform.localScale.x);
        Put("Player", 0, 0.5f);
        Frames(1);
        Assert.Equal(1, Find("Player").transform.localScale.x);
    }

    [Fact]
    public void DisabledCamereChangeInvokesNothing()
    {
        Load(1);
        Of<CamereChange>("CamZone").enabled = false;
        Put("Player", 5, 0.5f);
        Frames(1);
        Assert.Equal(1, Find("Player").transform.localScale.x);
    }

    [Fact]
    public void PortalMovesThePlayerToItsExit()
    {
        Load(1);
        // At 47.2 the right edge is at 47.7, 0.2 inside the portal's left edge at 47.5.
        Put("Player", 47.2f, 0.5f);
        Frames(1);
        Assert.Equal(52, Find("Player").transform.position.x);
    }
}

public class EndTests : Play
{
    [Fact]
    public void FollowerEasesTowardThePlayerAndFadesByDistanceToTheCleaner()
    {
        Load(2);
        var follower = Find("Follower").transform;
        float x = follower.position.x;
        Frames(1);
        // From −6 the follower is expected to close 2/60 of its gap to the player at 0, 0.2 units,
        // with an alpha of its distance from the cleaner at −30 over 30, and to have stopped after
        // 121 frames.
        Assert.Equal(-x * 2 / 60f, follower.position.x - x, 4);
        Assert.False(Of<SpriteRenderer>("Follower").flipX);
        Assert.Equal((follower.position.x + 30) / 30, Of<SpriteRenderer>("Follower").color.a, 4);
        Frames(120);
        x = follower.position.x;
        Frames(1);
        Assert.Equal(x, follower.position.x);
        Find("Follower").SendMessage("enableShatter");
        Assert.NotNull(Find("FinalCleaner"));
        Assert.Equal(0, Of<Rigidbody2D>("Player").gravityScale);
        Find("Follower").SendMessage("endgame");
        Assert.False(Of<SpriteRenderer>("Player").enabled);
        Assert.False(Of<SpriteRenderer>("Follower").enabled);
    }

    [Fact]
    public void CutsceneLocksThePlayerAndShowsTheHugNineSecondsLater()
    {
        Load(2);
        Put("Player", 38.45f, 0.5f);
        // At 38.45 the right edge is 0.05 short of the cutscene at 39; the run speed from the
        // first frame's Update carries it 5/60 ≈ 0.083 in, in the second frame's physics step.
        Frames(2, KeyCode.D);
        Assert.False(Of<PlayerController>("Player").enabledControl);
        Assert.False(Of<Animator>("Player").GetBool("Run"));
        Assert.True(Of<Animator>("Player").GetBool("Grounded"));
        Assert.True(Of<Animator>("Follower").GetBool("end"));
        // The hug is expected after nine seconds: not yet 538 frames later, but within two more.
        Frames(9 * 60 - 2);
        Assert.Null(Find("Hug"));
        Frames(2);
        Assert.NotNull(Find("Hug"));
    }

    [Fact]
    public void FinalCleanerWaitsThenSweepsRightAndShattersWhatItTouches()
    {
        Load(2);
        Find("Follower").SendMessage("enableShatter");
        var cleaner = Find("FinalCleaner").transform;
        Frames(59);
        Assert.Equal(-5, cleaner.position.x);
        Frames(8 * 60 + 2);
        // The cleaner holds at −5 for its one-second wait, then ends 800 units to the right,
        // passing the three Shatter boxes at height 3.
        Assert.Equal(795, cleaner.position.x, 0);
        Assert.All(Application.objects.Where(o => o.name == "Shatter"), o => Assert.False(o.GetComponent<SpriteRenderer>().enabled));
    }
}

public class WorldTests : Play
{
    static GameObject[] Drops => Application.objects.Where(o => o.name == "Raindrop(Clone)").ToArray();

    [Fact]
    public void RainDropsOneASecondBetweenTheBoundsAndEachLastsThreeSeconds()
    {
        Load(1);
        // Drops are expected one a second, each living three seconds: at 249 frames (4.15 s) the
        // first is gone and three remain.
        Frames(59);
        var drop = Assert.Single(Drops);
        Assert.InRange(drop.transform.position.x, 36, 44);
        Assert.Equal(4, drop.transform.position.z);
        Frames(190);
        Assert.DoesNotContain(drop, Drops);
        Assert.Equal(3, Drops.Length);
    }

    [Fact]
    public void MovePlatformTurnsWithinOneUnitOfEachWaypoint()
    {
        Load(1);
        var platform = Find("MovePlatform").transform;
        Frames(59);
        // Moving toward 27 at 2 a second, the platform reaches 30 − 2 × 59/60 ≈ 28.03, within one
        // unit of the waypoint, so it turns and is back at 30 after 60 more frames.
        Assert.Equal(28, platform.position.x, 0);
        Frames(60);
        Assert.Equal(30, platform.position.x, 0);
    }

    [Theory]
    [InlineData("Breakable", 0, -20)]
    [InlineData("Moveable", -40, 0)]
    public void BreakablePlatformsGiveWayUnderThePlayer(string name, float dx, float dy)
    {
        Load(1);
        var platform = Find(name).transform;
        var start = platform.position;
        Put("Player", start.x, 2);
        Frames(120);
        // The breakable one is expected to drop 20 units in two seconds, the moveable one to slide
        // 40 to the left.
        Assert.Equal(start.x + dx, platform.position.x, 2);
        Assert.Equal(start.y + dy, platform.position.y, 2);
    }

    [Fact]
    public void OneTimePlatformSinksThenLetsThePlayerThroughAndGoes()
    {
        Load(1);
        var platform = Find("OneTime");
        Put("Player", 10, 2);
        Frames(30);
        Assert.Equal(0, platform.transform.position.y, 1);
        Assert.False(platform.GetComponent<Collider2D>().isTrigger);
        Frames(30);
        Assert.True(platform.GetComponent<Collider2D>().isTrigger);
        Frames(60);
        Assert.DoesNotContain(platform, Application.objects);
        Assert.Equal(0.5f, Find("Player").transform.position.y, 2);
    }

    [Fact]
    public void GroundCheckerLogsTheTagOfTheGroundBelow()
    {
        Load(1);
        var error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        Frames(1);
        Console.SetError(error);
        // The ground check's Debug.Log goes to standard error in the stub, so the test captures it
        // for one frame.
        Assert.Equal("Ground", log.ToString().Trim());
    }
}
