/*
 * Drives the game's scripts through their scenes and checks the resulting transforms, flags, HUD
 * entries and console output. The scene and clock are advanced only by Scenes and Time calls. A
 * typical test loads a scene, runs Time long enough for start-up or tweens to finish, simulates
 * taps, key presses, trigger entries or hits, and then asserts. The constructor resets the static
 * state that persists across tests. The helpers find objects by name, compare vectors within a
 * tolerance and capture whatever a block prints.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scripts through the example's scenes, each test from a fresh scene, fresh
/// PlayerPrefs and a fresh GameManager.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this constructor runs before each one and
    /// wipes the statics a previous test left behind.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Nulls GameManager's private static instance field so that a test does not see the
        // object, and its slab count, from an earlier test.
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The quit flag is cleared through reflection here and again mid-test, because a test that
        // quits would otherwise leave it true for the next one.
        typeof(Application).GetProperty("hasQuit").SetValue(null, false);
    }

    /// <summary>
    /// Throws if no object has that name, since GameObject.Find then returns null; tests that
    /// expect absence call GameObject.Find directly.
    /// </summary>
    static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    /// <summary>
    /// Sums the absolute per-axis differences and requires under 0.001. For example, (1,1,1)
    /// against (1,1,1.0005) passes with 0.0005, but against (1.0006,1,1.0006) it fails with 0.0012.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 0.001f, expected + " expected, not " + actual);
    }

    /// <summary>
    /// Restoring Console.Out in finally keeps later output going to the real console even when act
    /// throws, for instance from an Assert inside it.
    /// </summary>
    static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    /// <summary>
    /// A kinematic Rigidbody is how these tests tell that a vehicle is held still by the scripts.
    /// </summary>
    static bool Kinematic(string name)
    {
        return GameObject.Find(name).GetComponent<Rigidbody>().isKinematic;
    }

    /// <summary>
    /// Whether the guide arrow is visible, which the pickup and drop steps toggle.
    /// </summary>
    static bool Arrow()
    {
        return GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled;
    }

    static trackGameObjects Track()
    {
        return GameObject.Find("Track").GetComponent<trackGameObjects>();
    }

    /// <summary>
    /// The level choice must be stored under this exact key before the gameplay scene loads,
    /// because the level selection stores and reads it the same way; 0.1 s lets start-up code run.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("levelCondiotions", level);
        Scenes.Load("3gamePlay");
        Time.Run(0.1f);
    }

    /// <summary>
    /// One full cycle: the loader picks up the item, then the container enters the truck bed and
    /// drops it.
    /// </summary>
    static void Load(string item)
    {
        Scenes.Enter("LoaderPickup", item);
        Scenes.Enter("TruckBed", "SlabContainer");
    }

    [Fact]
    public void MainMenuIntroBringsTheButtonsToTheirPlaces()
    {
        Scenes.Load(Scenes.MainMenu);
        // 2.1 s outlasts the intro tweens, so the buttons should rest at their final places.
        Time.Run(2.1f);
        Near(new Vector3(-1.8f, -0.91f, 0f), Find("Play").position);
        Near(new Vector3(-1.7f, -1.43f, 0f), Find("More").position);
        Near(new Vector3(-1.47f, -1.96f, 0f), Find("RateUs").position);
    }

    [Fact]
    public void ExitDialogBlocksTheMenusUntilNoAndYesQuits()
    {
        Scenes.Load(Scenes.MainMenu);
        Time.Run(2.1f);
        // Escape opens the exit dialog: after 1.6 s its box has slid down to -0.11 and the menu
        // buttons have shrunk to zero on x and y.
        Scenes.Press(KeyCode.Escape);
        Time.Run(1.6f);
        Assert.Equal(-0.11f, Find("MainBox").position.y);
        foreach (string button in new[] { "Play", "More", "RateUs" })
        {
            Near(new Vector3(0f, 0f, 1f), Find(button).localScale);
        }
        // While the dialog is open, menu taps neither print nor change the scene.
        Assert.Equal("", Printed(() =>
        {
            Scenes.Tap("MainMenu", "playGame");
            Scenes.Tap("MainMenu", "moreFun");
            Scenes.Tap("MainMenu", "rateUs");
        }));
        Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
        // "No" slides the box back up to 10 and restores the buttons, after which the menu
        // responds again.
        Scenes.Tap("MainMenu", "nofunc");
        Time.Run(1.6f);
        Assert.Equal(10f, Find("MainBox").position.y);
        Near(new Vector3(1f, 1f, 1f), Find("More").localScale);
        Near(new Vector3(1f, 1f, 1f), Find("RateUs").localScale);
        // Play is back at 1 after 1.1 s and pulses toward 1.1 from then on.
        Assert.InRange(Find("Play").localScale.x, 1.01f, 1.11f);
        Assert.Contains("more games", Printed(() => Scenes.Tap("MainMenu", "moreFun")));
        Scenes.Tap("MainMenu", "yesfunc");
        Assert.True(Application.hasQuit);

        // Cleared by hand because this test carries on into the level select after quitting.
        typeof(Application).GetProperty("hasQuit").SetValue(null, false);
        Scenes.Load("2Levels");
        Time.Run(0.1f);
        Scenes.Press(KeyCode.Escape);
        Time.Run(1.6f);
        Assert.Equal(-0.11f, Find("MainBox").position.y);
        // A level tap is ignored while the dialog is open. "Yes" quits without leaving the scene,
        // and only after "No" does level 1 open gameplay.
        Scenes.Tap("Levels", "level", 1);
        Assert.Equal("2Levels", Application.loadedLevelName);
        Scenes.Tap("Levels", "yesfunc");
        Assert.True(Application.hasQuit);
        Scenes.Tap("Levels", "nofunc");
        Time.Run(1.6f);
        Assert.Equal(10f, Find("MainBox").position.y);
        Scenes.Tap("Levels", "level", 1);
        Assert.Equal("3gamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void PlayOpensTheLevelSelect()
    {
        Scenes.Load(Scenes.MainMenu);
        Scenes.Tap("MainMenu", "playGame");
        Assert.Equal("2Levels", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("level8"));
    }

    [Fact]
    public void MoreAndRateUsReachTheAdsService()
    {
        Scenes.Load(Scenes.MainMenu);
        string printed = Printed(() =>
        {
            Scenes.Tap("MainMenu", "moreFun");
            Scenes.Tap("MainMenu", "rateUs");
        });
        Assert.Contains("more games", printed);
        Assert.Contains("rate the game", printed);
    }

    [Fact]
    public void LevelSelectIntroUnlocksTheSavedLevelsAndPopsTheButtonsIn()
    {
        Scenes.Load("2Levels");
        Time.Run(0.1f);
        // With empty prefs the level select saves Level 1, so lock1 is removed and lock2 stays.
        // level8's collider is zero-sized until its pop-in finishes, and 3 s later every button is
        // at full scale with the collider restored.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Null(GameObject.Find("lock1"));
        Assert.NotNull(GameObject.Find("lock2"));
        Near(new Vector3(0.8f, 0.8f, 0.2f), GameObject.Find("level7").GetComponent<BoxCollider>().size);
        Near(Vector3.zero, GameObject.Find("level8").GetComponent<BoxCollider>().size);
        Time.Run(3f);
        for (int i = 1; i <= 8; i++)
        {
            Near(new Vector3(1f, 1f, 1f), Find("level" + i).localScale);
        }
        Near(new Vector3(0f, 0f, -0.02f), GameObject.Find("level8").GetComponent<BoxCollider>().center);
        Near(new Vector3(0.8f, 0.8f, 0.2f), GameObject.Find("level8").GetComponent<BoxCollider>().size);
    }

    [Fact]
    public void ChoosingALevelOpensItOnlyWhenUnlocked()
    {
        // With Level 2 saved, level 3 stays locked: the tap stores nothing, leaving the choice at
        // 0, and the loading menu stays hidden. Level 2 stores its number, shows the loading menu
        // and opens gameplay.
        PlayerPrefs.SetInt("Level", 2);
        Scenes.Load("2Levels");
        Time.Run(0.1f);
        GameObject loading = GameObject.Find("Levels").GetComponent<LevelsEffects>().loadingMenu;
        Scenes.Tap("Levels", "level", 3);
        Assert.Equal("2Levels", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("levelCondiotions"));
        Assert.False(loading.activeSelf);
        Scenes.Tap("Levels", "level", 2);
        Assert.Equal(2, PlayerPrefs.GetInt("levelCondiotions"));
        Assert.True(loading.activeSelf);
        Assert.Equal("3gamePlay", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Track"));
    }

    [Fact]
    public void LoadingLevelOnePutsTwoSlabsOnTheTruckAndTheTruckDrives()
    {
        Play(1);
        loadSlabs bed = GameObject.Find("TruckBed").GetComponent<loadSlabs>();
        // Picking up moves Slab1 under Slabs at the loader's temporary slot. The second HUD entry
        // then points at the truck, and the arrow shows while the slab is carried.
        Scenes.Enter("LoaderPickup", "Slab1");
        Assert.Equal("Slabs", Find("Slab1").parent.gameObject.name);
        Near(GameObject.Find("LoaderPickup").GetComponent<liftSlab>().tempSlab.transform.position, Find("Slab1").position);
        Assert.Equal("Drop Slab", bl_HudManager.instance.Huds[1].m_Text);
        Assert.Equal(Find("Model_Trucks_Flatbed1"), bl_HudManager.instance.Huds[1].m_Target);
        Assert.True(Arrow());
        Scenes.Enter("TruckBed", "SlabContainer");
        Assert.False(Arrow());
        // After one drop the truck stays kinematic; it is released only once the second slab is on
        // the bed.
        Assert.True(Kinematic("Model_Trucks_Flatbed1"));
        Load("Slab2");

        Transform truckSlabs = Find("TruckSlabs");
        // TruckSlabs already holds two children, so the delivered slabs land at indices 2 and 3,
        // in the bed's slab1 and slab2 slots, retagged "slab".
        Assert.Equal(4, truckSlabs.childCount);
        Assert.Equal(Find("Slab1"), truckSlabs.GetChild(2));
        Assert.Equal(Find("Slab2"), truckSlabs.GetChild(3));
        Assert.Equal("slab", Find("Slab1").tag);
        Assert.Equal("slab", Find("Slab2").tag);
        Near(bed.slab1.transform.position, Find("Slab1").position);
        Near(bed.slab2.transform.position, Find("Slab2").position);
        Assert.False(Kinematic("Model_Trucks_Flatbed1"));
        // Once loaded, control passes to the truck: the buggy freezes, the camera follows the
        // truck, only the first HUD entry stays visible and the parking point moves.
        Assert.True(Kinematic("Model_Misc_Buggy"));
        Assert.Equal(Find("Model_Trucks_Flatbed1"), GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar);
        Assert.False(bl_HudManager.instance.Huds[0].Hide);
        Assert.True(bl_HudManager.instance.Huds[1].Hide);
        Assert.True(bl_HudManager.instance.Huds[2].Hide);
        Assert.False(Arrow());
        Near(new Vector3(184.8f, 27.3f, 95.1f), Find("PakingPoint").localPosition);
        Near(new Vector3(90f, 0f, 0f), Find("PakingPoint").eulerAngles);
        Time.Run(1.1f);
        Assert.Equal(8f, Find("button5").localPosition.x);
    }

    [Fact]
    public void DeliveryInLevelThreeUnloadsAndFreesTheTruckAfterFourSeconds()
    {
        Play(3);
        // A nonzero velocity and a running timer are set first so the arrival can be seen to zero
        // the velocity and stop the timer.
        GameObject.Find("Model_Trucks_Flatbed").GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 5f);
        Track().starttime = true;
        collisionDetector unload = GameObject.Find("PakingPoint").GetComponent<collisionDetector>();
        Scenes.Enter("DeliveryPoint", "Colliders");
        Assert.False(Track().starttime);
        Assert.False(Track().controls.activeSelf);
        Near(Vector3.zero, GameObject.Find("Model_Trucks_Flatbed").GetComponent<Rigidbody>().velocity);
        Assert.True(Kinematic("Model_Trucks_Flatbed"));
        Near(new Vector3(1972f, 14f, 489f), Find("DeliveryPoint").localPosition);
        Near(new Vector3(90f, 90f, 0f), Find("DeliveryPoint").eulerAngles);
        Near(new Vector3(790.7f, 14.3f, 977.1f), Find("PakingPoint").localPosition);
        Near(new Vector3(90f, 270f, 0f), Find("PakingPoint").eulerAngles);
        // Arriving removes the car camera and starts the unloading animation with the animal at
        // index 1, for 4 seconds.
        Assert.Null(GameObject.Find("RCCMainCamera"));
        Assert.True(unload.LoadAnim.activeSelf);
        Assert.True(unload.AnimalsL[1].activeSelf);
        Assert.True(unload.AnimalsL[1].GetComponent<Animation>().isPlaying);
        Assert.True(Track().CarryAnimals[1].activeSelf);
        // At 3.9 s the controls are still off; by 4.1 s the animal is placed, the timer resumes
        // and the camera, controls and truck are back.
        Time.Run(3.9f);
        Assert.False(Track().controls.activeSelf);
        Time.Run(0.2f);
        Near(new Vector3(19f, -1.45f, 22.06f), unload.AnimalsL[1].transform.localPosition);
        Assert.True(Track().starttime);
        Assert.True(Track().controls.activeSelf);
        Assert.NotNull(GameObject.Find("RCCMainCamera"));
        Assert.False(unload.LoadAnim.activeSelf);
        Assert.False(Kinematic("Model_Trucks_Flatbed"));
    }

    [Theory]
    [InlineData("Hurdle")]
    [InlineData("TrafficCar")]
    public void CrashEndsTheRunOnce(string hurdle)
    {
        Play(1);
        string printed = Printed(() =>
        {
            // Touching a slab is not a crash, and a second hurdle hit must not end the run again,
            // so exactly one "vibrates" line is printed.
            Scenes.Hit("Model_Trucks_Flatbed", "Slab1");
            Assert.False(Track().crashed);
            Scenes.Hit("Model_Trucks_Flatbed", hurdle);
            Scenes.Hit("Model_Trucks_Flatbed", hurdle);
        });
        Assert.True(Track().crashed);
        Assert.Single(printed.Split('\n'), line => line.Contains("vibrates"));
        Assert.True(Track().gameOverPanel.activeSelf);
        Assert.False(Track().controls.activeSelf);
    }

    [Fact]
    public void OnlyTheTruckSendsTheTrafficTruckOff()
    {
        Play(1);
        // Only the truck's colliders set truck2 moving: after a slab's entry it is still at -500,
        // while after the truck's entry it is at -680.1 1.6 s later.
        Scenes.Enter("RoadTrigger", "Slab1");
        Time.Run(1.6f);
        Assert.Equal(-500f, Find("truck2").localPosition.x);
        Scenes.Enter("RoadTrigger", "Colliders");
        Time.Run(1.6f);
        Assert.Equal(-680.1f, Find("truck2").localPosition.x);
    }

    /// <summary>
    /// Each row gives the level, the cargo name prefix, the parent that receives the cargo, the
    /// child index of the first item, the expected tag and the parking x and z. turned marks cargo
    /// that takes the rotation of the temporary slot and the bed slots instead of keeping zero
    /// angles, as the bricks of level 4 do.
    /// </summary>
    [Theory]
    [InlineData(2, "Slab", "Path3", 6, "slab", 307.6f, 645.3f, false)]
    [InlineData(3, "Cement", "TruckSlabs", 2, "cement", 306.09f, 648.7f, false)]
    [InlineData(4, "Bricks", "TruckSlabs", 2, "Brick", 306.09f, 648.7f, true)]
    public void EachLevelLoadsItsOwnCargoInItsPlace(int level, string cargo, string holder, int index, string tag, float parkX, float parkZ, bool turned)
    {
        Play(level);
        loadSlabs bed = GameObject.Find("TruckBed").GetComponent<loadSlabs>();
        Scenes.Enter("LoaderPickup", cargo + "1");
        Near(turned ? Find("tempSlab").eulerAngles : new Vector3(), Find(cargo + "1").eulerAngles);
        Scenes.Enter("TruckBed", "SlabContainer");
        Load(cargo + "2");
        Near(turned ? bed.slab1.transform.eulerAngles : new Vector3(), Find(cargo + "1").eulerAngles);
        Near(turned ? bed.slab2.transform.eulerAngles : new Vector3(), Find(cargo + "2").eulerAngles);
        Assert.Equal(Find(cargo + "1"), Find(holder).GetChild(index));
        Assert.Equal(Find(cargo + "2"), Find(holder).GetChild(index + 1));
        Assert.Equal(tag, Find(cargo + "1").tag);
        Assert.Equal(tag, Find(cargo + "2").tag);
        Assert.False(Kinematic("Model_Trucks_Flatbed1"));
        Near(new Vector3(parkX, 27f, parkZ), Find("PakingPoint").localPosition);
    }

    [Fact]
    public void LevelEightTakesTwoSlabsThenTwoCementPacks()
    {
        // Level 8 first fills the bed's slab3 and slab4 slots with slabs while the truck stays
        // frozen.
        Play(8);
        loadSlabs bed = GameObject.Find("TruckBed").GetComponent<loadSlabs>();
        Scenes.Enter("LoaderPickup", "Slab1");
        Near(Find("tempSlab").eulerAngles, Find("Slab1").eulerAngles);
        Scenes.Enter("TruckBed", "SlabContainer");
        Load("Slab2");
        Near(bed.slab3.transform.position, Find("Slab1").position);
        Near(bed.slab4.transform.position, Find("Slab2").position);
        Near(bed.slab3.transform.eulerAngles, Find("Slab1").eulerAngles);
        Near(bed.slab4.transform.eulerAngles, Find("Slab2").eulerAngles);
        Assert.True(Kinematic("Model_Trucks_Flatbed1"));
        // A third slab is refused once two are loaded; the cement that follows goes into
        // TruckSlabs1 at indices 2 and 3 in the slab1 and slab2 slots.
        Scenes.Enter("LoaderPickup", "Slab3");
        Assert.Null(Find("Slab3").parent);
        Scenes.Enter("LoaderPickup", "Cement1");
        Near(Find("tempSlab").eulerAngles, Find("Cement1").eulerAngles);
        Scenes.Enter("TruckBed", "SlabContainer");
        Assert.True(Kinematic("Model_Trucks_Flatbed1"));
        Load("Cement2");
        Assert.Equal(Find("Cement1"), Find("TruckSlabs1").GetChild(2));
        Assert.Equal(Find("Cement2"), Find("TruckSlabs1").GetChild(3));
        Assert.Equal("cement", Find("Cement2").tag);
        Near(bed.slab1.transform.position, Find("Cement1").position);
        Near(bed.slab2.transform.position, Find("Cement2").position);
        Near(bed.slab1.transform.eulerAngles, Find("Cement1").eulerAngles);
        Near(bed.slab2.transform.eulerAngles, Find("Cement2").eulerAngles);
        // The truck is released only after all four items.
        Assert.False(Kinematic("Model_Trucks_Flatbed1"));
        Near(new Vector3(304.8f, 27f, 647.2f), Find("PakingPoint").localPosition);
    }

    [Fact]
    public void LoaderHoldsOneItemOfTheLevelsKindAndTheBedCountsEachPickupOnce()
    {
        Play(1);
        // Dropping with an empty loader counts nothing, and cement is refused on a slab level.
        Scenes.Enter("TruckBed", "SlabContainer");
        Assert.Equal(0, GameManager.Instance.countSlabs);
        Scenes.Enter("LoaderPickup", "Cement1");
        Assert.Null(Find("Cement1").parent);
        Scenes.Enter("LoaderPickup", "Slab1");
        // While Slab1 is held, a second pickup is refused, and two drops of the one slab still
        // count as a single slab.
        Scenes.Enter("LoaderPickup", "Slab2");
        Assert.Null(Find("Slab2").parent);
        Scenes.Enter("TruckBed", "SlabContainer");
        Scenes.Enter("TruckBed", "SlabContainer");
        Assert.Equal(1, GameManager.Instance.countSlabs);
        Load("Slab2");
        // After the load is complete, a further pickup no longer brings the arrow up.
        Scenes.Enter("LoaderPickup", "Slab3");
        Assert.False(Arrow());
    }

    [Fact]
    public void OnlyTheFirstArrivalUnloadsYetEveryArrivalStopsAndFreesTheTruck()
    {
        Play(3);
        collisionDetector unload = GameObject.Find("PakingPoint").GetComponent<collisionDetector>();
        // The second arrival in level 3 does not replay the unloading, and the camera stays, yet
        // the truck is frozen again.
        Scenes.Enter("DeliveryPoint", "Colliders");
        Time.Run(4.1f);
        Scenes.Enter("DeliveryPoint", "Colliders");
        Assert.False(unload.LoadAnim.activeSelf);
        Assert.NotNull(GameObject.Find("RCCMainCamera"));
        Assert.True(Kinematic("Model_Trucks_Flatbed"));

        // Level 1 has no unloading animation, but arriving still stops the truck and takes the
        // controls away for 4 seconds.
        Play(1);
        unload = GameObject.Find("PakingPoint").GetComponent<collisionDetector>();
        Scenes.Enter("DeliveryPoint", "Colliders");
        Assert.True(Kinematic("Model_Trucks_Flatbed"));
        Assert.False(Track().controls.activeSelf);
        Assert.False(unload.LoadAnim.activeSelf);
        Time.Run(4.1f);
        Assert.False(Kinematic("Model_Trucks_Flatbed"));
        Assert.True(Track().controls.activeSelf);
    }
}
