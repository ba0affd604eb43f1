/*
 * Places loads on trucks when the carried SlabContainer enters this trigger, one placement per
 * pickup. liftSlab clears GameManager.Instance.onceTime on each pickup and this script sets it
 * again, so countSlabs rises by one per load. Each placement moves child 1 of Slabs onto a holder
 * object, snaps it to a slab marker, retags it so liftSlab no longer accepts it, and points HUD
 * marker 1 at the next pickup. Levels 1 to 4 take two loads and level 8 takes four. The last load
 * calls showDest, which hands driving to Model_Trucks_Flatbed1 and moves PakingPoint to the
 * level's destination.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LionSlider;
using EasyMobile;

public class loadSlabs : MonoBehaviour
{

    /// <summary>
    /// Marker transforms for placed loads. Levels 1 to 4 use slab1 and slab2, while level 8 uses
    /// slab3 and slab4 on TruckSlabs and slab1 and slab2 on TruckSlabs1.
    /// </summary>
    public GameObject slab1;
    public GameObject slab2;
    public GameObject slab3;
    public GameObject slab4;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // onceTime is false only when a pickup has happened since the last placement. This check
        // keeps a re-entry from counting the same load twice.
        if (other.gameObject.name == "SlabContainer" && GameManager.Instance.onceTime == false)
        {
            // countSlabs is shared with liftSlab, which in level 8 refuses slabs once it reaches
            // 2. It is incremented before the level check, so for a level not listed below the
            // increment is the only effect.
            GameManager.Instance.countSlabs++;

            // The HUD target and text are set before the count branches, so they also apply on the
            // last drop, where showDest then hides marker 1.
            if (PlayerPrefs.GetInt("levelCondiotions") == 1)
            {
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Bag_Slab_1").transform;
                bl_HudManager.instance.Huds[1].m_Text = "Pick Slab";
                if (GameManager.Instance.countSlabs == 1)
                {
                    // Reparenting appends the load as the last child, so GetChild(2) finds it when
                    // TruckSlabs already held two children. For example, with children 0 and 1
                    // present, the first load becomes index 2 and the second becomes index 3.
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.position = slab1.transform.position;
                    // The tag slab differs from the slabs tag liftSlab looks for, which keeps the
                    // placed load from being lifted again.
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.tag = "slab";

                    // Clearing liftslabs lets liftSlab accept the next pickup. onceTime set true
                    // below blocks further counting until that pickup happens.
                    GameManager.Instance.liftslabs = false;
                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;
                }
                else if (GameManager.Instance.countSlabs == 2)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.position = slab2.transform.position;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.tag = "slab";
                    // The second drop leaves liftslabs set, so no further pickups are accepted in
                    // this level.
                    showDest();
                    // PakingPoint becomes the destination. Its position is relative to its parent
                    // and its rotation is set in world space.
                    GameObject.Find("PakingPoint").transform.localPosition = new Vector3(184.8f, 27.3f, 95.1f);
                    GameObject.Find("PakingPoint").transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    GameManager.Instance.onceTime = true;
                }
            }
            else if (PlayerPrefs.GetInt("levelCondiotions") == 2)
            {
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("TruckSlabs").transform;
                bl_HudManager.instance.Huds[1].m_Text = "Pick Slab";
                if (GameManager.Instance.countSlabs == 1)
                {
                    // Level 2 places loads under Path3 at indices 6 and 7 rather than under
                    // TruckSlabs, so Path3 must already have six children.
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("Path3").transform;
                    GameObject.Find("Path3").transform.GetChild(6).transform.position = slab1.transform.position;
                    GameObject.Find("Path3").transform.GetChild(6).transform.tag = "slab";

                    GameManager.Instance.liftslabs = false;
                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;
                }
                else if (GameManager.Instance.countSlabs == 2)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("Path3").transform;
                    GameObject.Find("Path3").transform.GetChild(7).transform.position = slab2.transform.position;
                    GameObject.Find("Path3").transform.GetChild(7).transform.tag = "slab";
                    showDest();
                    GameObject.Find("PakingPoint").transform.localPosition = new Vector3(307.6f, 27f, 645.3f);
                    GameObject.Find("PakingPoint").transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    GameManager.Instance.onceTime = true;
                }
            }
            else if (PlayerPrefs.GetInt("levelCondiotions") == 3)
            {
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Pallet_Stack_340").transform;
                bl_HudManager.instance.Huds[1].m_Text = "Pick Cement Pack";
                if (GameManager.Instance.countSlabs == 1)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.position = slab1.transform.position;
                    // The tag cement does not match the cements tag that liftSlab checks.
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.tag = "cement";

                    GameManager.Instance.liftslabs = false;
                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;
                }
                else if (GameManager.Instance.countSlabs == 2)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.position = slab2.transform.position;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.tag = "cement";
                    showDest();
                    GameObject.Find("PakingPoint").transform.localPosition = new Vector3(306.09f, 27f, 648.7f);
                    GameObject.Find("PakingPoint").transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    GameManager.Instance.onceTime = true;
                }
            }
            else if (PlayerPrefs.GetInt("levelCondiotions") == 4)
            {
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Pallet_Stack_340").transform;
                bl_HudManager.instance.Huds[1].m_Text = "Pick Bricks";
                if (GameManager.Instance.countSlabs == 1)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.position = slab1.transform.position;
                    // Bricks also copy the marker's rotation, as liftSlab's level 4 pickup does
                    // with tempSlab.
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.eulerAngles = slab1.transform.eulerAngles;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.tag = "Brick";

                    GameManager.Instance.liftslabs = false;
                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;
                }
                else if (GameManager.Instance.countSlabs == 2)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.position = slab2.transform.position;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.eulerAngles = slab2.transform.eulerAngles;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.tag = "Brick";
                    showDest();
                    GameObject.Find("PakingPoint").transform.localPosition = new Vector3(306.09f, 27f, 648.7f);
                    GameObject.Find("PakingPoint").transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    GameManager.Instance.onceTime = true;
                }
            }
            else if (PlayerPrefs.GetInt("levelCondiotions") == 8)
            {
                // Level 8 sets its HUD inside each branch, leading the player through two slabs
                // and then two cement packs.
                if (GameManager.Instance.countSlabs == 1)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.position = slab3.transform.position;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.eulerAngles = slab3.transform.eulerAngles;
                    GameObject.Find("TruckSlabs").transform.GetChild(2).transform.tag = "slab";
                    GameManager.Instance.liftslabs = false;

                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;

                    // After the first slab the next target is Industrial_Bag_Stack_80. After the
                    // second, liftSlab's countSlabs < 2 check turns slabs away, leaving only
                    // cement packs to lift.
                    bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Bag_Stack_80").transform;
                    bl_HudManager.instance.Huds[1].m_Text = "Pick Slabs";
                }
                else if (GameManager.Instance.countSlabs == 2)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs").transform;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.position = slab4.transform.position;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.eulerAngles = slab4.transform.eulerAngles;
                    GameObject.Find("TruckSlabs").transform.GetChild(3).transform.tag = "slab";
                    GameManager.Instance.liftslabs = false;

                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;

                    bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Pallet_Stack_328").transform;
                    bl_HudManager.instance.Huds[1].m_Text = "Pick cement Pack";
                }
                else if (GameManager.Instance.countSlabs == 3)
                {
                    // The third and fourth loads go onto the second holder, TruckSlabs1, reusing
                    // markers slab1 and slab2 at child indices 2 and 3.
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs1").transform;
                    GameObject.Find("TruckSlabs1").transform.GetChild(2).transform.position = slab1.transform.position;
                    GameObject.Find("TruckSlabs1").transform.GetChild(2).transform.eulerAngles = slab1.transform.eulerAngles;
                    GameObject.Find("TruckSlabs1").transform.GetChild(2).transform.tag = "cement";
                    GameManager.Instance.liftslabs = false;

                    GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
                    print("firstslab");
                    GameManager.Instance.onceTime = true;

                    bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Industrial_Pallet_Stack_328").transform;
                    bl_HudManager.instance.Huds[1].m_Text = "Pick cement Pack";
                }
                else if (GameManager.Instance.countSlabs == 4)
                {
                    GameObject.Find("Slabs").transform.GetChild(1).transform.parent = GameObject.Find("TruckSlabs1").transform;
                    GameObject.Find("TruckSlabs1").transform.GetChild(3).transform.position = slab2.transform.position;
                    GameObject.Find("TruckSlabs1").transform.GetChild(3).transform.eulerAngles = slab2.transform.eulerAngles;
                    GameObject.Find("TruckSlabs1").transform.GetChild(3).transform.tag = "cement";

                    // Only the fourth load finishes level 8, and liftslabs stays set so nothing
                    // more is lifted.
                    showDest();
                    GameObject.Find("PakingPoint").transform.localPosition = new Vector3(304.8f, 27f, 647.2f);
                    GameObject.Find("PakingPoint").transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    GameManager.Instance.onceTime = true;
                }
            }
        }
    }

    /// <summary>
    /// Hands control to the truck: Model_Trucks_Flatbed1 is made to respond to physics,
    /// Model_Misc_Buggy is frozen by making it kinematic, and the RCC camera's playerCar is pointed
    /// at the truck.
    /// </summary>
    void showDest()
    {
        GameObject.Find("Model_Trucks_Flatbed1").GetComponent<Rigidbody>().isKinematic = false;
        GameObject.Find("Model_Misc_Buggy").GetComponent<Rigidbody>().isKinematic = true;
        GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = GameObject.Find("Model_Trucks_Flatbed1").transform;
        iTween.MoveTo(GameObject.Find("button5"), iTween.Hash("x", 8f,  "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));

        // Marker 0 is shown and markers 1 and 2 are hidden, so only the destination marker
        // remains. Huds needs at least three entries.
        bl_HudManager.instance.Huds[0].Hide = false;
        bl_HudManager.instance.Huds[1].Hide = true;
        bl_HudManager.instance.Huds[2].Hide = true;
        // liftSlab re-enables arrowPoint51 on each entry unless this flag is set, so setting it
        // here stops the arrow from coming back.
        hideArrow = true;
        GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Read by liftSlab through its col field, and false until showDest runs.
    /// </summary>
    public bool hideArrow;
    // Update is called once per frame
    void Update()
    {
        
    }
}
