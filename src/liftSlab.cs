/*
 * Picks up a load when a collider carrying the level's load tag enters this trigger. The load is
 * parented under Slabs, snapped to tempSlab, and HUD marker 1 is pointed at the drop-off with a
 * matching prompt. GameManager.Instance.liftslabs gates the pickup: this script sets it and
 * loadSlabs clears it after placing the load. This script also clears onceTime so that loadSlabs
 * accepts the next drop. The level is read from the PlayerPrefs key levelCondiotions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class liftSlab : MonoBehaviour
{
    /// <summary>
    /// Hold position the picked-up load is snapped to. Levels 4 and 8 also copy its rotation.
    /// </summary>
    public GameObject tempSlab;
    /// <summary>
    /// Object carrying the loadSlabs component whose hideArrow flag is read on each entry.
    /// </summary>
    public GameObject col;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        print("showarrow");
        // The arrow is shown again on every entry, by any collider, until loadSlabs.showDest sets
        // hideArrow.
        if (!col.GetComponent<loadSlabs>().hideArrow)
        {
            GameObject.Find("arrowPoint51").GetComponent<MeshRenderer>().enabled = true;
        }

        if(PlayerPrefs.GetInt("levelCondiotions") == 1 || PlayerPrefs.GetInt("levelCondiotions") == 2)
        {
            // When liftslabs is true a load is already held, so a second one is ignored until
            // loadSlabs sets it false. Loads placed on a truck are retagged with singular tags
            // such as slab, so they no longer match here.
            if (other.gameObject.tag == "slabs" && !GameManager.Instance.liftslabs)
            {
                // Assigning parent keeps the world position. loadSlabs later takes child index 1
                // of Slabs as the held load.
                other.gameObject.transform.parent = GameObject.Find("Slabs").transform;
                other.gameObject.transform.position = tempSlab.transform.position;
                bl_HudManager.instance.Huds[1].m_Text = "Drop Slab";
                if (PlayerPrefs.GetInt("levelCondiotions") == 1)
                {
                    bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Model_Trucks_Flatbed1").transform;
                }
                else if (PlayerPrefs.GetInt("levelCondiotions") == 2)
                {
                    bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("unloadPos").transform;
                }
                GameManager.Instance.onceTime = false;
                GameManager.Instance.liftslabs = true;
            }
        }
        else if(PlayerPrefs.GetInt("levelCondiotions") == 3)
        {
            if (other.gameObject.tag == "cements" && !GameManager.Instance.liftslabs)
            {
                other.gameObject.transform.parent = GameObject.Find("Slabs").transform;
                other.gameObject.transform.position = tempSlab.transform.position;
                bl_HudManager.instance.Huds[1].m_Text = "Drop Cement Pack";
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Model_Trucks_Flatbed1").transform;
                GameManager.Instance.onceTime = false;
                GameManager.Instance.liftslabs = true;
            }
        }
        else if (PlayerPrefs.GetInt("levelCondiotions") == 4)
        {
            if (other.gameObject.tag == "Bricks" && !GameManager.Instance.liftslabs)
            {
                other.gameObject.transform.parent = GameObject.Find("Slabs").transform;
                other.gameObject.transform.position = tempSlab.transform.position;
                other.gameObject.transform.eulerAngles = tempSlab.transform.eulerAngles;
                bl_HudManager.instance.Huds[1].m_Text = "Drop Bricks";
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Model_Trucks_Flatbed1").transform;
                GameManager.Instance.onceTime = false;
                GameManager.Instance.liftslabs = true;
            }
        }
        else if (PlayerPrefs.GetInt("levelCondiotions") == 8)
        {
            // countSlabs < 2 lets only the first two slab pickups through. After loadSlabs counts
            // its second drop, only cement packs are accepted.
            if (other.gameObject.tag == "slabs" && !GameManager.Instance.liftslabs && GameManager.Instance.countSlabs < 2)
            {
                other.gameObject.transform.parent = GameObject.Find("Slabs").transform;
                other.gameObject.transform.position = tempSlab.transform.position;
                other.gameObject.transform.eulerAngles = tempSlab.transform.eulerAngles;
                bl_HudManager.instance.Huds[1].m_Text = "Drop Slabs";
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Model_Trucks_Flatbed1").transform;
                GameManager.Instance.onceTime = false;
                GameManager.Instance.liftslabs = true;
            }
            else if(other.gameObject.tag == "cements" && !GameManager.Instance.liftslabs)
            {
                other.gameObject.transform.parent = GameObject.Find("Slabs").transform;
                other.gameObject.transform.position = tempSlab.transform.position;
                other.gameObject.transform.eulerAngles = tempSlab.transform.eulerAngles;
                bl_HudManager.instance.Huds[1].m_Text = "Drop Cement Pack";
                bl_HudManager.instance.Huds[1].m_Target = GameObject.Find("Model_Trucks_Flatbed1").transform;
                GameManager.Instance.onceTime = false;
                GameManager.Instance.liftslabs = true;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

}
