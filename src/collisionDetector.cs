using UnityEngine;

/// <summary>
/// Sits on "PakingPoint": the unloading animation and the animals that walk onto the truck, which
/// deliveryPoint shows on arrival.
/// </summary>
public class collisionDetector : MonoBehaviour
{
    public GameObject LoadAnim;
    public GameObject[] AnimalsL;
}
