/*
 * Answers the movement system's permission queries from the shared player's fall-death and rebirth
 * flags. Position updates and movement type always return true.
 */
using UnityEngine;

public class PlayerBasicMovementStrategy : MonoBehaviour, BacicMovementStrategy {
    /// <summary>
    /// Child road points can be entered only while a rebirth is in progress.
    /// </summary>
    public bool GetCanEnterChildRoadPoint()
    {
        return Player.sharedPlayer().rebirthManager.isRebirthing;
    }

    /// <summary>
    /// Lerping to the middle is refused after a fall death or during a rebirth.
    /// </summary>
    public bool GetIsCanLerpToMid()
    {
        bool rst = true;
        if (Player.sharedPlayer().fallDie || Player.sharedPlayer().rebirthManager.isRebirthing)
        {
            rst = false;
        }
        else
        {
            rst = true;
        }
        return rst;
    }

    /// <summary>
    /// Lerping to ground level is refused only after a fall death with no rebirth under way, so a
    /// rebirth allows it again.
    /// </summary>
    public bool GetIsCanLerpToGroundLevel()
    {
        bool rst = true;
        if (Player.sharedPlayer().fallDie && !Player.sharedPlayer().rebirthManager.isRebirthing)
        {
            rst = false;
        }
        else
        {
            rst = true;
        }
        return rst;
    }

    public bool GetIsCanUpdatePostion()
    {
        return true;
    }

    public bool GetMovementType()
    {
        return true;
    }


}
