/*
 * When the object named PlayerNoumenon enters this trigger, the FollowCamera on the player's
 * parent is retargeted to the scene object named cameraSwitchTarget.
 */
using UnityEngine;

public class CameraSwitchOn : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().transform.parent.GetComponent<FollowCamera>().targetObject = GameObject.Find("cameraSwitchTarget");
            return;
        }

        return;

    }
}
