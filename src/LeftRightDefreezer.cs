/*
 * Unlocks the player's left and right movement whenever the player's body enters this trigger.
 */
using UnityEngine;

public class LeftRightDefreezer : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().setFreezeLeftRight(false);
        }
        
    }
}
