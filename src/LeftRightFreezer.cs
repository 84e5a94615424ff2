/*
 * Locks the player's left and right movement when the player's body enters; leaving does not
 * unlock it.
 */
using UnityEngine;

public class LeftRightFreezer : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name=="PlayerNoumenon")
        {
            Player.sharedPlayer().setFreezeLeftRight(true);
        }
    }
}
