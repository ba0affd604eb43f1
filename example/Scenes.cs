/*
 * Builds each scene's objects by hand and turns the host's taps, key presses and contacts into
 * messages for the scripts. Load hooks Build into Application.onLoadLevel, so the first scene and
 * every scene a script loads later get their objects right after LoadLevel clears the object list.
 * A scene name other than the three known ones leaves the scene empty. Each builder makes objects
 * through Make, Hidden and Solid, then fills the scripts' inspector fields with the objects it has
 * just made. Tap, Press, Enter and Hit reach the scripts only through SendMessage and the held-key
 * set, with no distance or physics check.
 */
using UnityEngine;

/// <summary>
/// Unity's part: builds each scene's objects in code, under the names, with the components and
/// inspector fields that the scripts look up, and passes on the player's taps, keys and contacts.
/// </summary>
public static class Scenes
{
    public const string MainMenu = "1MainMenu";

    /// <summary>
    /// Loads a scene as Unity does; every later Application.LoadLevel builds its scene here too.
    /// </summary>
    public static void Load(string name)
    {
        // The handler must be set before LoadLevel runs, or the first scene would load with no
        // objects; it stays set for the rest of the run.
        Application.onLoadLevel = Build;
        Application.LoadLevel(name);
    }

    static void Build(string name)
    {
        // The names must match the strings the scripts pass to LoadLevel; an unmatched name builds
        // nothing.
        if (name == MainMenu)
        {
            BuildMainMenu();
        }
        else if (name == "2Levels")
        {
            BuildLevels();
        }
        else if (name == "3gamePlay")
        {
            BuildGamePlay();
        }
    }

    /// <summary>
    /// A button tap: the message that the button names, sent to the scene object that handles it.
    /// </summary>
    public static void Tap(string target, string method, object value = null)
    {
        // A null value selects the no-argument SendMessage, so the handler must take no
        // parameters. A boxed number such as 0 is not null, so it goes as the one argument. Find
        // throws NullReferenceException when the target is inactive or missing.
        if (value == null)
        {
            GameObject.Find(target).SendMessage(method);
        }
        else
        {
            GameObject.Find(target).SendMessage(method, value);
        }
    }

    /// <summary>
    /// Holds the key for one frame.
    /// </summary>
    public static void Press(KeyCode key)
    {
        // Running Time.deltaTime is exactly one frame (0.02 / 0.02). The key is released
        // afterwards, so the next Run does not see it again.
        Input.SetKey(key, true);
        Time.Run(Time.deltaTime);
        Input.SetKey(key, false);
    }

    /// <summary>
    /// The object that came in enters the trigger.
    /// </summary>
    public static void Enter(string trigger, string other)
    {
        // GetComponent<Collider> also matches a BoxCollider, so any object made by Solid passes
        // its collider; an object made by plain Make has none and passes null.
        GameObject.Find(trigger).SendMessage("OnTriggerEnter", GameObject.Find(other).GetComponent<Collider>());
    }

    public static void Hit(string body, string other)
    {
        GameObject.Find(body).SendMessage("OnCollisionEnter", new Collision(GameObject.Find(other)));
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent. For
    /// example, TruckBed at (0, 1.5, -2) under a flatbed at the origin ends at world (0, 1.5, -2).
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, float z = 0f, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Inactive objects and their children are skipped by GameObject.Find and by the frame loop, so
    /// scripts can reach them only through the fields filled here.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject made = Make(name, 0f, 0f, 0f, parent);
        made.SetActive(false);
        return made;
    }

    /// <summary>
    /// The BoxCollider is what Enter hands on as the incoming collider.
    /// </summary>
    static GameObject Solid(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        GameObject made = Make(name, x, y, z, parent);
        made.tag = tag;
        made.AddComponent<BoxCollider>();
        return made;
    }

    static void BuildMainMenu()
    {
        Make("Play", -6f, -0.91f);
        Make("More", -6f, -1.43f);
        Make("RateUs", -6f, -1.96f);
        Make("MainBox", 0f, 10f);
        // The script is added last because AddComponent calls Awake at once, and by then the
        // buttons it may look up already exist.
        Make("MainMenu").AddComponent<MainMenuEffects>();
    }

    static void BuildLevels()
    {
        for (int i = 1; i <= 8; i++)
        {
            Make("lock" + i);
            GameObject level = Make("level" + i);
            // Level buttons start at scale zero; Program prints level8's scale after 3.5 s.
            level.transform.localScale = Vector3.zero;
            level.AddComponent<BoxCollider>();
        }
        Make("MainBox", 0f, 10f);
        // loadingMenu is assigned only after AddComponent returns, so it is still null during
        // Awake and set before the first frame's Start.
        Make("Levels").AddComponent<LevelsEffects>().loadingMenu = Hidden("LoadingPanel");
    }

    static void BuildGamePlay()
    {
        trackGameObjects track = Make("Track").AddComponent<trackGameObjects>();
        track.controls = Make("Controls");
        track.gameOverPanel = Hidden("GameOverPanel");
        // Filled in the animal loop below, six entries, each a hidden child of the truck.
        track.CarryAnimals = new GameObject[6];

        // Entry 0 points at the delivery and shows once the truck is loaded; 1 and 2 are the
        // loader's prompts.
        bl_HudManager hud = Make("HudManager").AddComponent<bl_HudManager>();
        hud.Huds = new[] { new bl_HudManager.HudEntry { Hide = true }, new bl_HudManager.HudEntry(), new bl_HudManager.HudEntry() };

        GameObject truck = Make("Model_Trucks_Flatbed", 0f, 0f, 0f);
        truck.AddComponent<Rigidbody>();
        // hurdleDectecter sits on the truck root, which is the object Program's Hit targets.
        truck.AddComponent<hurdleDectecter>();
        GameObject flatbed = Make("Model_Trucks_Flatbed1", 0f, 0f, 0f, truck);
        flatbed.AddComponent<Rigidbody>().isKinematic = true;
        // Colliders is the truck part that Program sends into RoadTrigger and DeliveryPoint.
        Solid("Colliders", 0f, 1f, 4f, "Untagged", truck);
        GameObject bed = Solid("TruckBed", 0f, 1.5f, -2f, "Untagged", flatbed);
        loadSlabs load = bed.AddComponent<loadSlabs>();
        load.slab1 = Make("slab1", -0.5f, 0.2f, -1f, bed);
        load.slab2 = Make("slab2", 0.5f, 0.2f, -1f, bed);
        load.slab3 = Make("slab3", -0.5f, 0.2f, 1f, bed);
        load.slab4 = Make("slab4", 0.5f, 0.2f, 1f, bed);
        // eulerAngles is a plain field in this engine, so these values stay as set whatever the
        // parent.
        load.slab1.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        load.slab2.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        load.slab3.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        load.slab4.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        // Each holder gets two children that share the name Rail, so Find("Rail") returns the
        // first active one made.
        foreach (string holder in new[] { "TruckSlabs", "TruckSlabs1" })
        {
            GameObject slabs = Make(holder, 0f, 1.6f, -2f, flatbed);
            Make("Rail", 0f, 0f, 0f, slabs);
            Make("Rail", 0f, 0f, 0f, slabs);
        }

        GameObject buggy = Make("Model_Misc_Buggy", 20f, 0f, 0f);
        buggy.AddComponent<Rigidbody>();
        // Slabs sits at world (20, 2, 2); tempSlab under it is at (20, 2.5, 2).
        GameObject held = Make("Slabs", 0f, 2f, 2f, buggy);
        Solid("SlabContainer", 0f, 2f, 2f, "Untagged", buggy);
        liftSlab lift = Solid("LoaderPickup", 0f, 0.5f, 3f, "Untagged", buggy).AddComponent<liftSlab>();
        lift.tempSlab = Make("tempSlab", 0f, 0.5f, 0f, held);
        lift.tempSlab.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        // The loader script holds the truck bed directly, not through Find.
        lift.col = bed;

        GameObject camera = Make("RCCMainCamera", 20f, 5f, -8f);
        camera.AddComponent<RCCCarCamera>().playerCar = buggy.transform;
        Make("button5", -8f, 0f, 0f);
        // The arrow starts hidden; Program reports it through the renderer's enabled flag.
        Make("arrowPoint51", 20f, 3f, 0f).AddComponent<MeshRenderer>().enabled = false;
        Make("unloadPos", 60f, 0f, 0f);
        Make("Industrial_Bag_Slab_1", 30f, 0f, 10f);
        Make("Industrial_Pallet_Stack_340", 30f, 0f, 20f);
        Make("Industrial_Bag_Stack_80", 30f, 0f, 30f);
        Make("Industrial_Pallet_Stack_328", 30f, 0f, 40f);
        // Six waypoints at local x 0 to 50, so world x runs from 100 to 150.
        GameObject path = Make("Path3", 100f, 0f, 0f);
        for (int i = 0; i < 6; i++)
        {
            Make("Waypoint", i * 10f, 0f, 0f, path);
        }

        GameObject parking = Make("PakingPoint", 25f, 0f, 5f);
        collisionDetector detector = parking.AddComponent<collisionDetector>();
        detector.LoadAnim = Hidden("LoadAnim", parking);
        // AnimalsL and CarryAnimals are filled in the same loop, so entry i of each is made
        // together.
        detector.AnimalsL = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            detector.AnimalsL[i] = Hidden("Animal" + i, parking);
            detector.AnimalsL[i].AddComponent<Animation>();
            track.CarryAnimals[i] = Hidden("CarryAnimal" + i, truck);
        }
        // The far-off position has no effect, because Enter calls the trigger directly.
        Solid("DeliveryPoint", 300f, 0f, 600f).AddComponent<deliveryPoint>().rcccam = camera;

        // The inner Make runs first, so TrafficRoad exists before truck2; truck2 ends at world
        // (-400, 0, 50).
        Make("truck2", -500f, 0f, 0f, Make("TrafficRoad", 100f, 0f, 50f));
        Solid("RoadTrigger", 150f, 0f, 50f).AddComponent<pathcollider2>();
        Solid("Hurdle", 200f, 0f, 300f, "hurdle");
        Solid("TrafficCar", 220f, 0f, 300f, "TrafficCar");

        // The cargo of every level, tagged as liftSlab expects.
        for (int i = 1; i <= 3; i++)
        {
            // All cargo items are root objects, so Program's Parent shows "the scene" for them
            // until a script reparents them.
            Solid("Slab" + i, 30f + i, 0f, 10f, "slabs");
        }
        for (int i = 1; i <= 2; i++)
        {
            Solid("Cement" + i, 30f + i, 0f, 20f, "cements");
            Solid("Bricks" + i, 30f + i, 0f, 30f, "Bricks");
        }
    }
}
