/*
 * The game is played through Program.Command, as the console would, and each test then checks the
 * scene name, positions, animation state, label texts and colours, and GameMaster's static
 * counters. Each test clicks StartButton, which resets those counters. Counters are often set
 * directly to reach a threshold quickly. Touch moves Char clear of a target and back so that
 * Engine reports a fresh collision.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game's counters are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's own scenes through its commands, beginning at the main menu.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts from a freshly loaded MainMenu
    /// with no held axes.
    /// </summary>
    public GameTests()
    {
        Program.Begin();
    }

    /// <summary>
    /// Unlike Main, this catches no exception, so a failing command fails the test.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static Transform Char => Program.Find("Char").transform;
    static string Animation => Program.Find("PC").GetComponent<Animator>().state;
    static Text Label(string name) => Program.Find(name).GetComponent<Text>();
    static GameObject[] Flotsam => Engine.objects.Where(g => g.GetComponent<FloatsamScript>() != null).ToArray();

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");
    }

    // Steps off to the start, then onto the object, so that the two start to touch.
    static void Touch(GameObject target)
    {
        // Engine reports a collision only on the first frame a pair touches. Char is therefore
        // first put at its start, clear of the target, for one 0.0625 s frame, then onto the
        // target for another.
        Char.position = new Vector3(0, 0.05f, -3);
        Run("wait 0.0625");
        Char.position = target.transform.position;
        Run("wait 0.0625");
    }

    [Fact]
    public void MenuButtonsResetTheCountersAndLoadTheirScenes()
    {
        // These odd values let the assert below show that StartButton resets fire and hunger to 10
        // and the others to 0.
        GameMaster.fireCounter = 3;
        GameMaster.branchCounter = GameMaster.fishCounter = GameMaster.boatCounter = 4;
        Run("click Credits");
        Assert.Equal("Credits", Engine.scene);
        Run("click Back", "click StartButton");
        Assert.Equal("Game", Engine.scene);
        Assert.Equal((10, 10, 0, 0, 0), (GameMaster.fireCounter, GameMaster.hungerCounter, GameMaster.branchCounter, GameMaster.fishCounter, GameMaster.boatCounter));

        // The game scene has no Menu object to click, so Begin returns to MainMenu.
        Program.Begin();
        Run("click EndButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CharWalksOnTheIslandSwimsInTheSeaAndIdlesWithoutInput()
    {
        Run("click StartButton", "wait 1");
        Assert.Equal("idle", Animation);
        Run("axis Vertical 1", "wait 2");
        // Holding forward for 2 s (32 frames) moves Char from z -3 to 5, at 4 units a second, on
        // the island at y 0.05. Past z 10 it is over the sea at y 0.
        Near(new Vector3(0, 0.05f, 5), Char.position);
        Assert.Equal("walk", Animation);
        Run("wait 2");
        Near(new Vector3(0, 0, 13), Char.position);
        Assert.Equal("swim", Animation);
        Run("axis Vertical 0", "axis Horizontal 1", "wait 1");
        Near(new Vector3(1, 0, 0), Char.TransformDirection(Vector3.forward));
        Run("axis Horizontal 0", "wait 1");
        Assert.Equal("idle", Animation);
        Run("key X");
        Assert.Equal(0f, Char.position.magnitude);
    }

    [Fact]
    public void CharFallsBeyondTheSeaAndDrownsBelowMinusEight()
    {
        Run("click StartButton", "axis Vertical 1", "wait 8.5");
        // The sea box ends at z 30, and the test expects Char to fall beyond it. The level is lost
        // only once y is below -8.
        Assert.InRange(Char.position.y, -8f, -0.1f);
        Assert.Equal("Game", Engine.scene);
        Run("wait 1");
        Assert.Equal("Lost_Drown", Engine.scene);
    }

    [Fact]
    public void HungerDropsAtEachTwentySecondsTurnsRedBelowFiveAndStarvesBelowOne()
    {
        // 19.9 s rounds to 318 frames, which is 19.875 s, just before the 20 s mark. The next 0.2
        // s is 3 frames, reaching 20.0625 s.
        Run("click StartButton", "wait 19.9");
        Assert.Equal("9", Label("HungerText").text);
        Run("wait 0.2");
        Assert.Equal("8", Label("HungerText").text);
        GameMaster.hungerCounter = 5;
        Run("wait 1");
        Assert.Equal(Color.black, Label("HungerText").color);
        GameMaster.hungerCounter = 4;
        Run("wait 1");
        Assert.Equal(Color.red, Label("HungerText").color);
        GameMaster.hungerCounter = 1;
        // Starting from 22.0625 s, 17.9 s is 286 frames, ending at 39.9375 s, just short of 40 s.
        // Three more frames pass that mark.
        Run("wait 17.9");
        Assert.Equal("Game", Engine.scene);
        Run("wait 0.2");
        Assert.Equal("Lost_Hunger", Engine.scene);
    }

    [Fact]
    public void CameraDollyFollowsTheCharAndTheCameraLooksAtItAndOrbits()
    {
        Run("click StartButton", "axis Vertical 1", "wait 1");
        Transform camera = Program.Find("Camera").transform;
        Assert.Equal(Char.position, Program.Find("CameraDolly").transform.position);
        Vector3 toChar = Char.position - camera.position;
        Near(toChar * (1 / toChar.magnitude), camera.TransformDirection(Vector3.forward));

        // One frame of Mouse X 45 turns the camera's offset from Char, (0, 5.95, -10), a quarter
        // round the up axis to (-10, 5.95, 0).
        Run("axis Vertical 0", "axis Mouse X 45", "wait 0.0625");
        Near(new Vector3(-10, 5.95f, 0), camera.position - Char.position);
    }

    [Fact]
    public void FlotsamSpawnsAtMostSixDriftsToTheIslandAndIsTakenOnTouch()
    {
        Run("click StartButton", "wait 5");
        // The spawners stand at z 22 and -22. After 5 s each piece is still 12 to 27 from z 0.
        Assert.All(Flotsam, f => Assert.InRange(f.transform.position.z * f.transform.position.z, 12 * 12, 27 * 27));
        for (int frame = 0; frame < 400; frame++)
        {
            Run("wait 0.0625");
            Assert.InRange(Flotsam.Length, 0, 6);
        }
        Assert.Equal(6, Flotsam.Length);
        Vector3 before = Flotsam[0].transform.position;
        Run("wait 2");
        Assert.Equal(before, Flotsam[0].transform.position);
        // Resting pieces lie between 10 and about 15.6 from the island's centre, so x² + z² is
        // from 100 to 242.
        Assert.InRange(before.x * before.x + before.z * before.z, 100, 2 * 11 * 11);

        // Flotsam may lie on top of each other: each one touched is taken.
        GameObject taken = Flotsam[0];
        Touch(taken);
        Assert.DoesNotContain(taken, Engine.objects);
        Assert.Equal(6, GameMaster.fishCounter + GameMaster.branchCounter + Flotsam.Length);
        Assert.True(taken.name == "Fish(Clone)" ? GameMaster.fishCounter > 0 : GameMaster.branchCounter > 0);
        Assert.True(Program.Find("Spawner").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HudShowsTheFishAndBranchCounters()
    {
        Run("click StartButton");
        GameMaster.fishCounter = 3;
        GameMaster.branchCounter = 2;
        Run("wait 0.0625");
        Assert.Equal(("3", "2"), (Label("FishText").text, Label("BranchText").text));
    }

    [Fact]
    public void FireDropsAtEachFifteenSecondsGoesOutAtZeroAndTakesBranchesThenFish()
    {
        // 14.9 s is 238 frames, which is 14.875 s, before the 15 s mark. With the counter at 1,
        // three more frames pass the mark and the fire goes out.
        Run("click StartButton", "wait 14.9");
        Assert.Equal(("9", Color.black), (Label("FireText").text, Label("FireText").color));
        Assert.True(Program.Find("Campfire").GetComponent<AudioSource>().isPlaying);
        GameMaster.fireCounter = 1;
        Run("wait 0.2");
        Assert.Equal(("0", Color.red), (Label("FireText").text, Label("FireText").color));
        Assert.False(Program.Find("FireModel").GetComponent<MeshRenderer>().enabled);
        Assert.False(Program.Find("Campfire").GetComponent<AudioSource>().isPlaying);
        // Another 16 s passes the next 15 s mark, and the label stays at 0.
        Run("wait 16");
        Assert.Equal("0", Label("FireText").text);

        GameMaster.branchCounter = 3;
        GameMaster.fishCounter = 2;
        Touch(Program.Find("Campfire"));
        // All three branches relight the fire at 3, and both fish are used, with hunger ending at
        // 10.
        Assert.Equal((3, 10, 0, 0), (GameMaster.fireCounter, GameMaster.hungerCounter, GameMaster.branchCounter, GameMaster.fishCounter));
        Assert.True(Program.Find("FireModel").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void FishAreNotEatenWhileTheFireIsOut()
    {
        Run("click StartButton");
        GameMaster.fireCounter = 0;
        GameMaster.fishCounter = 2;
        Touch(Program.Find("Campfire"));
        Assert.Equal((9, 2), (GameMaster.hungerCounter, GameMaster.fishCounter));
    }

    [Fact]
    public void BoatTakesBranchesOnlyWhileTheFireHoldsTwentyAndWinsAtFifteen()
    {
        Run("click StartButton", "wait 0.0625");
        GameMaster.fireCounter = 20;
        GameMaster.branchCounter = 14;
        Touch(Program.Find("Boat"));
        // With the fire at 20, all 14 branches go to the boat, making 14 of the 15 it needs, so
        // there is no win yet.
        Assert.Equal(("14/15", 0), (Label("BoatText").text, GameMaster.branchCounter));
        Assert.Equal("Game", Engine.scene);

        // A fire at 19 is below 20, so the branch is kept and the boat stays at 14.
        GameMaster.fireCounter = 19;
        GameMaster.branchCounter = 1;
        Touch(Program.Find("Boat"));
        Assert.Equal((14, 1), (GameMaster.boatCounter, GameMaster.branchCounter));

        // Back at 20, the last branch makes 15 and the game is won.
        GameMaster.fireCounter = 20;
        Touch(Program.Find("Boat"));
        Assert.Equal("Won", Engine.scene);
    }
}
