/*
 * When an object named PlayerNoumenon enters this trigger, it only stores the shared Player in a
 * field.
 */
using UnityEngine;

public class PlayerUpStart : MonoBehaviour
{

    private Player playerScript;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
        }
    }
}
