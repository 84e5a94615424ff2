/*
 * When an object named PlayerNoumenon enters this trigger, zeroes the shared Player's vertical
 * velocity and sets its gravity to 14.
 */
using UnityEngine;

public class PlayerDownEnd : MonoBehaviour
{
    private Player playerScript;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.velocityY = 0;
            playerScript.gravity = 14;

        }
    }

}
