/*
 * Finds the controlHub in Start; entering this trigger has no effect.
 */
using UnityEngine;

public class Stunts : MonoBehaviour {

    controlHub hub;
    // Use this for initialization
    void Start () {
        hub = FindObjectOfType<controlHub>();
    }

    void OnTriggerEnter(Collider other)
    {
    }
}
