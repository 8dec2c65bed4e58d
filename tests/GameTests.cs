/*
 * Drives the game through its registered scenes with text commands, then checks the active scene's
 * name, object counts and positions, and what was printed to the console, where the stub engine
 * writes its audio, page and log lines. The static constructor registers the scenes once;
 * Engine.Reset leaves SceneManager's list alone, so they stay registered for every test. Each
 * test's constructor resets the shared static engine, seeds Random with 1 and captures the
 * console, and that shared state is why the assembly turns off parallel runs. A test starts a
 * scene with Program.Start, then advances it with Run.
 */
using System;
using System.IO;
using System.Linq;
using NordeVia;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's jobs, played through the example's scenes as a person and the web page would.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this writer holds only the current test's
    /// printed lines.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    static GameTests()
    {
        Scenes.Register();
    }

    public GameTests()
    {
        // Reset comes first so that no objects, timers, held keys or platform setting carry over
        // from the previous test, and the fixed seed makes Random draws repeat from run to run.
        Engine.Reset();
        Random.InitState(1);
        Console.SetOut(output);
    }

    /// <summary>
    /// The stub sets this only when it finishes a load at the end of a frame, so a LoadScene made
    /// during a step shows here once that step ends.
    /// </summary>
    private static string Scene => SceneManager.GetActiveScene().name;

    private static void Run(params string[] lines)
    {
        Array.ForEach(lines, Program.Command);
    }

    // Holds and lets go of space in turn, keeping the flock level.
    private static void Fly(int seconds)
    {
        Run("5 space");
        // With 0.02 s frames, each pass of 10 frames without and 10 with space lasts 0.4 s, so
        // seconds*5/2 passes (integer division) fill the time: Fly(15) makes 37 passes, 740
        // frames, plus the 5 held and 5 released frames around them.
        for (int i = 0; i < seconds * 5 / 2; i++)
        {
            Run("10", "10 space");
        }
        Run("5");
    }

    private static int Count(string name)
    {
        // Matches names exactly, so spawned copies named "Sparrow(Clone)" are counted apart from
        // "Sparrow".
        return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    }

    private static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    [Fact]
    public void Jingle_plays_with_its_sound_then_the_intro_follows()
    {
        Program.Start("Quavito");
        Run("20");
        Assert.Contains("[audio] Jingle volume 1", output.ToString());
        Assert.Equal("Quavito", Scene);
        // 170 frames, 3.4 s, after the start the intro has replaced the jingle.
        Run("150");
        Assert.Equal("IntroPC", Scene);
    }

    [Fact]
    public void Jingle_is_skipped_by_a_click_except_on_phones_where_the_mobile_intro_follows()
    {
        Program.Start("Quavito");
        Run("5", "1 click 1716 108", "1");
        Assert.Equal("IntroPC", Scene);

        // Reset sets the platform back to LinuxEditor and clears objects, timers and held keys,
        // but the captured output and the Random state carry on into the second start.
        Engine.Reset();
        Program.Start("Quavito", "Android");
        Run("5", "1 click 1716 108", "1");
        Assert.Equal("Quavito", Scene);
        Run("160");
        Assert.Equal("IntroMobile", Scene);
    }

    [Fact]
    public void Preloader_goes_straight_on_without_the_jingle_and_tells_the_page_on_WebGL()
    {
        Program.Start("Quavito", "LinuxPlayer", "Mobile");
        Run("1");
        Assert.Equal("IntroPC", Scene);
        Assert.DoesNotContain("[page]", output.ToString());

        Engine.Reset();
        Program.Start("Quavito", "Android", "Disabled");
        Run("2");
        Assert.Equal("IntroMobile", Scene);

        Engine.Reset();
        Program.Start("Quavito", "WebGLPlayer");
        // No step is run here, because the page is told during Program.Start itself.
        Assert.Contains("[page] UnityAppReady()", output.ToString());
    }

    [Fact]
    public void Page_mutes_the_sound_and_closes_the_contest_form()
    {
        Program.Start("Quavito", "WebGLPlayer");
        Run("SendMessage Quavito SoundMute true");
        Assert.Equal(0, AudioListener.volume);
        Run("SendMessage Quavito SoundMute false");
        Assert.Equal(1, AudioListener.volume);

        bool closed = false;
        // The form stays open until the page sends ContestFormClosed, and that message is what
        // runs the callback.
        Quavito.ShowContestForm(30, () => closed = true);
        Assert.Contains("[page] ShowContestForm(30)", output.ToString());
        Assert.False(closed);
        Run("SendMessage Quavito ContestFormClosed");
        Assert.True(closed);

        closed = false;
        Application.platform = RuntimePlatform.LinuxEditor;
        // Off WebGL there is no page, so the callback is expected to run at once.
        Quavito.ShowContestForm(30, () => closed = true);
        Assert.True(closed);
    }

    [Fact]
    public void Intro_continues_to_the_first_level_once_its_button_is_shown()
    {
        Program.Start("IntroPC");
        // A space pressed right away leaves the intro in place; only after 50 more frames does a
        // press move on.
        Run("1 space", "1");
        Assert.Equal("IntroPC", Scene);
        Run("50", "1 space", "1");
        Assert.Equal("Evmerix1", Scene);
        Assert.Contains("[audio] Button volume 0.5", output.ToString());
    }

    [Fact]
    public void Last_level_leads_to_Completed_with_its_score_and_then_to_the_first()
    {
        Program.Start("Evmerix15");
        Fly(15);
        // Fly(15) covers the level, and 300 frames, 6 s, let the ending play out before the press
        // on continue.
        Run("300", "1 space", "1");
        Assert.Equal("Completed", Scene);
        Assert.Contains("Score: 10", output.ToString());
        Run("60", "1 space", "1");
        Assert.Equal("Evmerix1", Scene);
    }

    [Fact]
    public void Level_start_shows_only_the_leaders_type_in_the_spawn_nest()
    {
        Program.Start("Evmerix2");
        Run("1");
        Assert.Equal(3, Count("Bluetit"));
        Assert.Equal(0, Count("Sparrow") + Count("Goldfinch"));
    }

    [Fact]
    public void Space_up_and_click_flap_the_birds_the_camera_follows_and_strays_are_destroyed()
    {
        Program.Start("Evmerix1");
        Rigidbody2D leader = Find("SparrowLeader").GetComponent<Rigidbody2D>();
        foreach (string input in new[] { "space", "up", "click 0 0" })
        {
            Run("10");
            float speed = leader.velocity.y;
            // Each input is held for 5 frames after 10 frames without it, and the leader's upward
            // speed must then exceed the speed read before.
            Run("5 " + input);
            Assert.True(leader.velocity.y > speed);
        }
        Fly(3);
        Assert.True(Camera.main.transform.position.x > Find("SparrowLeader").position.x);
        Assert.True(Camera.main.transform.position.x > 6);

        GameObject stray = GameObject.Find("Sparrow");
        // x = -20 lies far behind the camera, which has passed x = 6; after one frame the stray
        // must be gone, which Assert.False checks through Unity's Object-to-bool conversion, false
        // once an object is destroyed.
        stray.transform.position = new Vector3(-20, 0);
        Run("1");
        Assert.False(stray);
    }

    [Fact]
    public void Spawn_nest_brings_birdsNum_birds_of_the_leaders_type_into_the_flock()
    {
        Program.Start("Evmerix1");
        Fly(7);
        Assert.Equal(3, Count("Sparrow(Clone)"));
        // Birds then holds 6 children, 3 of them the nest's clones.
        Assert.Equal(6, Find("Birds").childCount);
        Assert.Contains("[audio] Nest volume 0.5", output.ToString());
    }

    [Fact]
    public void Lost_leader_is_followed_by_the_foremost_bird_else_the_game_is_over_and_reloaded()
    {
        Program.Start("Evmerix1");
        Transform birds = Find("Birds");
        // The test treats child 0 as the leader and child 1 as the bird that must take over once
        // the leader is moved to x = 30.
        GameObject foremost = birds.GetChild(1).gameObject;
        birds.GetChild(0).position = new Vector3(30, 0);
        Run("1");
        Assert.Same(foremost, LevelControl.instance.leaderBird);
        Assert.Equal(2, foremost.GetComponent<Rigidbody2D>().mass);

        // 800 frames, 16 s, pass with no input before the fail screen is expected.
        Run("800");
        Assert.True(GameObject.Find("FailScreen"));
        Assert.Contains("[audio] GameOver volume 0.5", output.ToString());
        Run("1 space", "1");
        Assert.Equal("Evmerix1", Scene);
        Assert.True(GameObject.Find("SparrowLeader"));
        Assert.False(GameObject.Find("FailScreen"));
    }

    [Fact]
    public void Autopilot_lands_the_flock_at_NestEnd_and_ends_the_level()
    {
        Program.Start("Evmerix1");
        Fly(15);
        Assert.True(Camera.main.GetComponent<CameraAutoPilot>().enabled);
        Run("300");
        // xUnit's precision argument rounds both values to 1 decimal place before comparing.
        Assert.Equal(45, Camera.main.transform.position.x, 1);
        Assert.InRange(Find("SparrowLeader").position.x, 44, 46);
        Assert.True(GameObject.Find("ContinueButton"));
        Run("1 space", "1");
        Assert.Equal("Evmerix2", Scene);
    }

    [Fact]
    public void End_reached_by_a_single_bird_shows_the_fail_screen_and_reloads()
    {
        Program.Start("Evmerix1");
        Fly(15);
        Transform birds = Find("Birds");
        // Starting at 1 keeps child 0; Unity's Destroy waits until the end of the frame, so
        // childCount stays fixed while the loop walks it.
        for (int i = 1; i < birds.childCount; i++)
        {
            Object.Destroy(birds.GetChild(i).gameObject);
        }
        Run("300");
        Assert.True(GameObject.Find("FailScreen"));
        Assert.False(GameObject.Find("ContinueButton"));
        Run("1 space", "1");
        Assert.Equal("Evmerix1", Scene);
    }

    [Fact]
    public void Scenery_scrolls_repeats_rotates_spawns_moves_and_explodes()
    {
        Screen.SetResolution(1080, 1080, false);
        Program.Start("Evmerix1");
        Run("1");
        // With a 1080 x 1080 screen set before the start, the expected size is 5 × 1920 / 1080 ≈
        // 8.889, compared to 3 decimal places.
        Assert.Equal(5 * 1920f / 1080, Camera.main.orthographicSize, 3);
        Assert.Equal(-2, Find("Flower").eulerAngles.z);
        Fly(12);
        Assert.True(Find("Hills").position.x > 5);
        Assert.Equal(32, Find("Background").position.x);
        Assert.InRange(Count("Leaf(Clone)"), 1, 9);
        Assert.False(GameObject.Find("Branch"));
        Assert.False(GameObject.Find("BombThistle"));
        Assert.Contains("[audio] Boom volume 0.5", output.ToString());
    }

    [Fact]
    public void Atmosphere_and_hits_sound_at_the_sfx_volume()
    {
        Program.Start("Evmerix1");
        Fly(12);
        string sounds = output.ToString();
        Assert.Contains("[audio] Stream volume 0.5", sounds);
        Assert.Contains("[audio] Hit volume 0.5", sounds);
        // Splitting on this text yields more than 2 parts only if the Song line was printed at
        // least twice.
        Assert.True(sounds.Split("[audio] Song volume 0.5").Length > 2);
    }

    [Fact]
    public void DOTween_samples_move_their_cubes_to_and_fro()
    {
        Program.Start("Basics");
        Transform cubeA = Find("CubeA");
        Run("51");
        // 51 frames bring CubeA to x ≈ -4 and 50 more to x ≈ -2, each compared to 1 decimal place.
        Assert.Equal(-4, cubeA.position.x, 1);
        Assert.Equal(2, Find("CubeB").position.y, 1);
        Run("50");
        Assert.Equal(-2, cubeA.position.x, 1);

        // A second scene starts in the same test with no Engine.Reset in between.
        Program.Start("Sequences");
        Transform cube = Find("Cube");
        Run("51");
        Assert.Equal(2, cube.position.y, 1);
        Assert.Equal(135, cube.eulerAngles.y, 1);
        Run("50");
        Assert.Equal(4, cube.position.x, 1);
        Assert.Equal(0.2f, cube.localScale.y, 1);
        Run("500");
        // After 500 further frames the cube is back at x = 0 with a y scale of 1, checked to 3
        // decimal places.
        Assert.Equal(0, cube.position.x, 3);
        Assert.Equal(1, cube.localScale.y, 3);
    }
}
