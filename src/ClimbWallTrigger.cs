/*
 * Sets the player's static wall-climb flag while the object named PlayerNoumenon is inside this
 * trigger. On exit it clears the climb, climb-jump and climbing flags and resets the player's
 * rotation and state.
 */
using UnityEngine;

public class ClimbWallTrigger : MonoBehaviour
{
    Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        // This reference is cached once here because OnTriggerExit needs it for the reset calls.
        playerScript = Player.sharedPlayer();
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.canClimbWall = true;
        }
    }

    /// <summary>
    /// 碰撞退出
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.canClimbWall = false;
            Player.canClimbJump = false;
            Player.ClimbingWall = false;
            playerScript.ResetPlayerRotate();
            playerScript.ResetPlayerState();
        }
    }
}
