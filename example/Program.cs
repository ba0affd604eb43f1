// The start: plays the game from the main menu through one level, doing Unity's part (scenes,
// frames, the player's taps, keys and contacts) and printing what the scripts changed.
// Usage: dotnet run --project example -- LEVEL SAVED
using System;
using System.Linq;
using UnityEngine;

// Both arguments default to 1, and int.Parse throws on text that is not a whole number. level is
// the button to tap; saved is stored as the unlocked progress.
int level = args.Length > 0 ? int.Parse(args[0]) : 1;
int saved = args.Length > 1 ? int.Parse(args[1]) : 1;

// Later LoadLevel calls from the scripts are built through the same hook.
Scenes.Load(Scenes.MainMenu);
// 2.5 s is 125 frames of 0.02 s. Each frame runs Start once, then Update, then any coroutines that
// are due.
Time.Run(2.5f);
Say("Main menu: Play at " + At("Play") + ", More at " + At("More") + ", RateUs at " + At("RateUs"));
// Escape is held for exactly one frame, so a script that polls Input.GetKey in Update sees it
// once.
Scenes.Press(KeyCode.Escape);
Time.Run(2f);
Say("Escape: the exit dialog MainBox comes down to " + At("MainBox") + ", Play scaled to " + Find("Play").localScale);
// SendMessage calls the method by name on every script of MainMenu; the scene name printed next
// shows whether a load followed.
Scenes.Tap("MainMenu", "playGame");
Say("Play tapped under the dialog: still in " + Application.loadedLevelName);
Scenes.Tap("MainMenu", "nofunc");
Time.Run(2f);
Say("No: MainBox back at " + At("MainBox") + ", More scaled to " + Find("More").localScale + ", Play pulsing at " + Find("Play").localScale);
Scenes.Tap("MainMenu", "moreFun");
Scenes.Tap("MainMenu", "rateUs");

// The device holds the saved progress before the level select starts.
PlayerPrefs.SetInt("Level", saved);
Scenes.Tap("MainMenu", "playGame");
Time.Run(3.5f);
// GameObject.Find returns null for an object that is inactive or under an inactive parent, so a
// level counts as unlocked when its lock is hidden or gone.
Say(Application.loadedLevelName + ": unlocked levels " + string.Join(",", Enumerable.Range(1, 8).Where(i => GameObject.Find("lock" + i) == null))
    + "; level buttons scaled to " + Find("level8").localScale);
// The level number goes as the message's single argument.
Scenes.Tap("Levels", "level", level);
// Still being in 2Levels after the tap means no load happened, which the trace treats as a locked
// level.
if (Application.loadedLevelName == "2Levels")
{
    Say("Level " + level + " is locked: the level select stays");
    Scenes.Press(KeyCode.Escape);
    Time.Run(2f);
    Scenes.Tap("Levels", "level", 1);
    Say("Escape: MainBox at " + At("MainBox") + "; level 1 tapped under the dialog: still in " + Application.loadedLevelName);
    Scenes.Tap("Levels", "yesfunc");
    Say("Yes: the player quit: " + Application.hasQuit);
    return;
}

Time.Run(0.5f);
// The key is spelt as the scripts spell it; GetInt gives 0 for an unset key.
Say(Application.loadedLevelName + ": level " + PlayerPrefs.GetInt("levelCondiotions"));
// Levels 1 and 2 offer Cement1, level 8 offers Bricks1, and any other level offers Slab1.
string other = level <= 2 ? "Cement1" : level == 8 ? "Bricks1" : "Slab1";
Scenes.Enter("LoaderPickup", other);
Say(other + " offered to the loader: left under " + Parent(other));
// Level 3 gives two cements, level 4 two bricks and level 8 four items; levels 5 to 7 get an empty
// array, so the loop is skipped.
string[] cargo = level <= 2 ? new[] { "Slab1", "Slab2" } : level == 3 ? new[] { "Cement1", "Cement2" }
    : level == 4 ? new[] { "Bricks1", "Bricks2" } : level == 8 ? new[] { "Slab1", "Slab2", "Cement1", "Cement2" } : new string[0];
foreach (string item in cargo)
{
    Scenes.Enter("LoaderPickup", item);
    // 0.1 s is five frames, which gives tweens and coroutines started by the contact time to move.
    Time.Run(0.1f);
    Say(item + " lifted: under " + Parent(item) + " at " + At(item) + ", turned " + Find(item).eulerAngles + "; " + Hud() + "; arrow " + Arrow());
    Scenes.Enter("TruckBed", "SlabContainer");
    Time.Run(0.1f);
    // Index looks the object up by reference among its parent's children and throws for a root
    // object.
    Say(item + " loaded: " + Parent(item) + "[" + Index(Find(item)) + "], tag " + GameObject.Find(item).tag + ", at " + At(item) + ", turned " + Find(item).eulerAngles + "; " + Hud() + "; arrow " + Arrow());
}
Time.Run(1.2f);
Say("Loading over: truck kinematic " + Body("Model_Trucks_Flatbed1") + ", buggy kinematic " + Body("Model_Misc_Buggy")
    + ", camera follows " + GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar.gameObject.name
    + ", button5 at " + Find("button5").localPosition + ", PakingPoint at " + At("PakingPoint"));

Scenes.Enter("RoadTrigger", "Colliders");
Time.Run(1.6f);
Say("Road trigger: truck2 at local x " + Find("truck2").localPosition.x);

// Both are taken before the delivery because GameObject.Find stops returning deactivated objects;
// the kept references still work.
trackGameObjects track = GameObject.Find("Track").GetComponent<trackGameObjects>();
collisionDetector unload = GameObject.Find("PakingPoint").GetComponent<collisionDetector>();
Scenes.Enter("DeliveryPoint", "Colliders");
Time.Run(2f);
Say("Delivery: controls shown " + track.controls.activeSelf + ", truck kinematic " + Body("Model_Trucks_Flatbed") + ", unload shown " + unload.LoadAnim.activeSelf
    + ", animals walking " + string.Join(" ", unload.AnimalsL.Where(a => a.activeSelf).Select(a => a.name + " at " + a.transform.localPosition))
    + ", on the truck " + string.Join(" ", track.CarryAnimals.Where(a => a.activeSelf).Select(a => a.name)));
// 2 s plus 2.1 s puts this check 4.1 s after the delivery contact.
Time.Run(2.1f);
Say("4 s later: controls shown " + track.controls.activeSelf + ", camera on " + (GameObject.Find("RCCMainCamera") != null)
    + ", truck kinematic " + Body("Model_Trucks_Flatbed") + ", unload shown " + unload.LoadAnim.activeSelf
    + ", animals at " + string.Join(" ", unload.AnimalsL.Where(a => a.activeSelf).Select(a => a.transform.localPosition)));

// No frames run between the two contacts, so only the handlers themselves act.
Scenes.Hit("Model_Trucks_Flatbed", "Hurdle");
Scenes.Hit("Model_Trucks_Flatbed", "Hurdle");
Say("Hurdle hit twice: crashed " + track.crashed + ", game over shown " + track.gameOverPanel.activeSelf + ", controls shown " + track.controls.activeSelf);

static void Say(string line)
{
    Console.WriteLine("> " + line);
}

static Transform Find(string name)
{
    // Throws NullReferenceException when no active object has that name.
    return GameObject.Find(name).transform;
}

static Vector3 At(string name)
{
    return Find(name).position;
}

static string Parent(string name)
{
    // A root object prints as "the scene".
    return Find(name).parent == null ? "the scene" : Find(name).parent.gameObject.name;
}

static int Index(Transform child)
{
    return Enumerable.Range(0, child.parent.childCount).First(i => child.parent.GetChild(i) == child);
}

static bool Body(string name)
{
    // Throws when the object has no Rigidbody, since GetComponent then gives null.
    return GameObject.Find(name).GetComponent<Rigidbody>().isKinematic;
}

static string Hud()
{
    // Entry 1 is the loader's first prompt as Scenes sets it up; a null target prints "none".
    bl_HudManager.HudEntry prompt = bl_HudManager.instance.Huds[1];
    return "HUD \"" + prompt.m_Text + "\" -> " + (prompt.m_Target == null ? "none" : prompt.m_Target.gameObject.name);
}

static string Arrow()
{
    return GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled ? "shown" : "hidden";
}
