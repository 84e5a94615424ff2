/*
 * On player entry, takes the indicator at child index 2 of the player body's grandparent, starts
 * its downward tween, then deactivates it.
 */
using UnityEngine;


public class CameraUpEnd : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            GameObject indicator = other.transform.parent.parent.GetChild(2).gameObject;
            indicator.GetComponent<CameraChangeIndicator>().tweenUpEnd();
            indicator.SetActive(false);
        }
    }
}
