/*
 * Answers the movement questions of BacicMovementStrategy for a monster. Most answers are fixed
 * values; the ground-level and position-update answers read the Monster component on the same
 * object for its fall-death flag, runtime type and state.
 */
using UnityEngine;

//该文件作用在monster身上,设置monstar身上basic组件的条件,在OnTriggerEnter中使用
public class MonsterBasicMovementStrategy : MonoBehaviour, BacicMovementStrategy
{

    public bool GetCanEnterChildRoadPoint()
    {
        return false;
    }

    public bool GetIsCanLerpToMid()
    {
        return true;
    }

    /// <summary>
    /// 获取 可以到达地面的  是否事故死亡的单位
    /// </summary>
    /// <returns></returns>
    public bool GetIsCanLerpToGroundLevel()
    {
        bool canLerp = true;

        // A monster that died from a fall is not moved down to ground level.
        if (transform.GetComponent<Monster>().isfalldie)
        {
            canLerp = false;
        }
        else
        {
            canLerp = true;
        }
        return canLerp;
    }

    //飞行怪始终更新位置
    public bool GetIsCanUpdatePostion()
    {
        // Matched by the runtime type name, so a subclass of either flying type falls through to
        // the standing-state check.
        if (transform.GetComponent<Monster>().GetType().ToString() == "FlyMonster" ||
            transform.GetComponent<Monster>().GetType().ToString() == "FerverFlyMonster")
            return true;

        if (transform.GetComponent<Monster>().mosterState == MonsterStateEnum.standStateKind)
        {
            return false;
        }
        return true;
    }

    public bool GetMovementType()
    {
        return false;
    }
}
