/*
 * Handles a truck reaching a drop-off trigger by freezing Model_Trucks_Flatbed and hiding the
 * driving controls. In levels 3, 5 and 8 it also moves the DeliveryPoint and PakingPoint markers
 * and plays an unloading scene with animals held by the PakingPoint's collisionDetector, but only
 * on the first arrival. The level comes from the PlayerPrefs key levelCondiotions, and arrivals
 * are counted in the shared GameManager.Instance.parkCounter. Every qualifying entry starts
 * showUnloadAnim, which undoes the freeze after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class deliveryPoint : MonoBehaviour
{
    /// <summary>
    /// Camera object switched off for the unloading scene and back on by showUnloadAnim.
    /// </summary>
    public GameObject rcccam;
    public GameObject unloadCam;
    public GameObject secCar;
    public GameObject cube;
    public GameObject firstCar;

    bool firsttime;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only an object named exactly Colliders does anything here. The freeze below runs on every
    /// such entry, not just the first, so each later arrival also holds the truck for four seconds.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Colliders")
        {
            // The timer flag is paused here and resumed in showUnloadAnim, and the same pairing
            // holds for hideControls and ShowControls on the Track object's trackGameObjects.
            GameObject.Find("Track").GetComponent<trackGameObjects>().starttime = false;
            GameObject.Find("Track").GetComponent<trackGameObjects>().hideControls();

            // Velocity is zeroed first so the truck stops in place. A kinematic body then ignores
            // forces until showUnloadAnim clears the flag.
            GameObject.Find("Model_Trucks_Flatbed").GetComponent<Rigidbody>().velocity = Vector3.zero;
            GameObject.Find("Model_Trucks_Flatbed").GetComponent<Rigidbody>().isKinematic = true;

            // GetInt returns 0 when the key is absent. That matches none of these levels, so only
            // the freeze and the coroutine run.
            if (PlayerPrefs.GetInt ("levelCondiotions") == 3)
            {
                GameManager.Instance.parkCounter++;

                // The counter is incremented before this check, so the scene plays only when it
                // goes from 0 to 1. This script never lowers it, so later entries skip the scene.
                if (GameManager.Instance.parkCounter == 1)
                {
                    GameManager.Instance.arrowPos = false;

                    // moveParkingPoint sets position in the parent's local space but rotation in
                    // world space.
                    moveParkingPoint("DeliveryPoint", new Vector3(1972f, 14f, 489f), new Vector3(90f, 90f, 0f));
                    moveParkingPoint("PakingPoint", new Vector3(790.7f, 14.3f, 977.1f), new Vector3(90f, 270f, 0f));

                    rcccam.SetActive (false);

                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().LoadAnim.SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[1].SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[1].GetComponent<Animation>().Play();
                    // The tween uses local coordinates and lasts 4 seconds, the same as the wait
                    // in showUnloadAnim, so the animal finishes moving as control returns.
                    iTween.MoveTo(GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[1], iTween.Hash("x", 19f, "y", -1.45f, "z", 22.06f, "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));

                    GameObject.Find("Track").GetComponent<trackGameObjects>().CarryAnimals[1].SetActive(true);
                }
            }

            if (PlayerPrefs.GetInt ("levelCondiotions") == 5)
            {
                GameManager.Instance.parkCounter++;

                if (GameManager.Instance.parkCounter == 1)
                {
                    GameManager.Instance.arrowPos = false;

                    moveParkingPoint("DeliveryPoint", new Vector3(1972f, 14f, 489f), new Vector3(90f, 90f, 0f));
                    moveParkingPoint("PakingPoint", new Vector3(790.7f, 14.3f, 977.1f), new Vector3(90f, 270f, 0f));

                    rcccam.SetActive (false);

                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().LoadAnim.SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[2].SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[2].GetComponent<Animation>().Play();
                    iTween.MoveTo(GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[2], iTween.Hash("x", 19.02f, "y", -0.65f, "z", 21.56f, "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));

                    GameObject.Find("Track").GetComponent<trackGameObjects>().CarryAnimals[2].SetActive(true);
                }
            }

            if (PlayerPrefs.GetInt ("levelCondiotions") == 8)
            {
                GameManager.Instance.parkCounter++;

                if (GameManager.Instance.parkCounter == 1)
                {
                    GameManager.Instance.arrowPos = false;

                    moveParkingPoint("DeliveryPoint", new Vector3(1972f, 14f, 489f), new Vector3(90f, 90f, 0f));
                    moveParkingPoint("PakingPoint", new Vector3(790.7f, 14.3f, 977.1f), new Vector3(90f, 270f, 0f));

                    rcccam.SetActive (false);

                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().LoadAnim.SetActive(true);
                    // Level 8 animates two animals, AnimalsL[4] and AnimalsL[5], each toward its
                    // own local target.
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[4].SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[4].GetComponent<Animation>().Play();
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[5].SetActive(true);
                    GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[5].GetComponent<Animation>().Play();
                    iTween.MoveTo(GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[4], iTween.Hash("x", 20.42f, "y", -0.65f, "z", 21.3f, "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(GameObject.Find("PakingPoint").GetComponent<collisionDetector>().AnimalsL[5], iTween.Hash("x", 17.25f, "y", -0.74f, "z", 20.95f, "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear));

                    GameObject.Find("Track").GetComponent<trackGameObjects>().CarryAnimals[4].SetActive(true);
                }
            }
            // This runs for every Colliders entry, even when no level branch ran, so the freeze
            // above is always undone.
            StartCoroutine(showUnloadAnim());
        }
    }

    IEnumerator showUnloadAnim()
    {
        // Until this wait ends the truck stays kinematic and the controls stay hidden.
        yield return new WaitForSeconds(4f);
        GameObject.Find("Track").GetComponent<trackGameObjects>().starttime = true;
        GameObject.Find("Track").GetComponent<trackGameObjects>().ShowControls();
        
        rcccam.SetActive (true);
        GameObject.Find("PakingPoint").GetComponent<collisionDetector>().LoadAnim.SetActive(false);
        GameObject.Find("Model_Trucks_Flatbed").GetComponent<Rigidbody>().isKinematic = false;
        print ("shop cam off");
    }

    /// <summary>
    /// Looks up the named object twice. GameObject.Find returns null for a missing or inactive
    /// object, and the transform access then throws.
    /// </summary>
    void moveParkingPoint(string name, Vector3 pos, Vector3 rot)
    {
        GameObject.Find(name).transform.localPosition = pos;
        GameObject.Find(name).transform.eulerAngles = rot;
    }
}
