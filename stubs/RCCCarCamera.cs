// A stand-in for the car camera asset, not the asset itself: a renderer, so it draws nothing and
// only keeps the car that it follows.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
