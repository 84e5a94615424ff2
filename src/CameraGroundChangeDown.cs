/*
 * When the player's body enters, sets the player's next ground level to its current height above
 * the waypoint.
 */
using UnityEngine;


public class CameraGroundChangeDown : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().nextGroundLevel = Player.sharedPlayer().getHeightAboveWaypoint();
        }
    }
}
