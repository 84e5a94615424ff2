/*
 * Snaps the player onto a set lane on entry and can lock left/right input until the player leaves.
 * Entry first moves the player lane by lane to givenPos, then applies freezeLeftRight; exit always
 * clears the lock, whatever the flag was.
 */
using UnityEngine;

/// <summary>
/// 强制转向
/// </summary>
public class AutoTurner : MonoBehaviour
{
    public int givenPos = -1;
    public bool isApplicableToEnlarge = true;
    public bool freezeLeftRight;

    // 移动到正确的轨道上
    public static void PutOnCorrectLane(int givenPos)
    {
        int currentPos = Player.sharedPlayer().basicLeftRigthMovement.GetNowRoadIndex();

        // Issues one turn per lane of difference: current lane 3 with givenPos 1 gives two
        // turnLeft calls, and equal indices issue none.
        if (givenPos != currentPos)
        {
            if (currentPos > givenPos)
            {
                for (int i = 0; i < (currentPos - givenPos); ++i)
                {
                    Player.sharedPlayer().turnLeft(false);
                }
            }
            else
            {
                for (int i = 0; i < (givenPos - currentPos); ++i)
                {
                    Player.sharedPlayer().turnRight(false);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            PutOnCorrectLane(givenPos);

            Player.sharedPlayer().setFreezeLeftRight(freezeLeftRight);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Player.sharedPlayer().setFreezeLeftRight(false);
        }
    }
}
