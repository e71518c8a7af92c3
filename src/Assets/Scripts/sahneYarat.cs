/*
 * Turns on the car and track chosen in the menu through its static indices; if those indices were
 * never set, both are 0 and element 0 is used.
 */
using UnityEngine;

public class sahneYarat : MonoBehaviour {

    public GameObject[] araba;
    public GameObject[] parkur;
    void Start()
    {
        araba[menuButton.carSira].SetActive(true);
        parkur[menuButton.arenaSira].SetActive(true);
    }
}
