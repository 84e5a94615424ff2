/*
 * On player entry, activates the indicator at child index 2 of the player body's grandparent
 * before starting its upward tween, so its per-frame follow runs during the rise.
 */
using UnityEngine;


public class CameraUpStart : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            GameObject gameobj = other.transform.parent.parent.GetChild(2).gameObject;
            CameraChangeIndicator indicator = gameobj.GetComponent<CameraChangeIndicator>();
            gameobj.SetActive(true);
            indicator.tweenUpStart();
        }
    }
}
