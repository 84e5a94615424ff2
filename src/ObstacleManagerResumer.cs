/*
 * Broadcasts the resume-obstacle-manager notification each time the player's body enters this
 * trigger.
 */
using UnityEngine;

public class ObstacleManagerResumer : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_RESUME_OBSTACLE_MANAGER);
        }
    }
}
