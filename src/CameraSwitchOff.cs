/*
 * When the object named PlayerNoumenon enters this trigger, the FollowCamera on the player's
 * parent is retargeted to the scene object named cameraTarget.
 */
using UnityEngine;

public class CameraSwitchOff : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().transform.parent.GetComponent<FollowCamera>().targetObject = GameObject.Find("cameraTarget");
            return;
        }
        return;
    }
}
