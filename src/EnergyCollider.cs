/*
 * Handles a pooled energy pickup on the track. A trigger from the player object adds energy,
 * unless a guide-state gate blocks it, and sends the object back to the pool. Each frame, Update
 * swaps the normal model for the double model once the double-energy tool is active and the pickup
 * is within the tool's range. It also pools pickups that fall behind the player. ResetDatas
 * restores the normal model for the next reuse.
 */
using UnityEngine;

public class EnergyCollider : PathAwareObject
{
    INewbieGuideService guideData { get { return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService(); } }

    [SerializeField]
    private Transform modelNormal;

    /// <summary>
    /// 双倍金币模型
    /// </summary>
	[SerializeField]
    private Transform modelDouble;

    private bool isBigEnergy;

    private float distenceZ;

    void OnTriggerEnter(Collider other)
    {
        // Only a collider with exactly this name counts as a pickup.
        if (other.name == "PlayerNoumenon")
        {

            int nowStateIndex = guideData.GetGuideIndex();
            // The pickup is ignored only when the player is not under control and the guide index
            // is outside the listed values 0, 1 and 16 to 36. In any other case it is collected.
            if (!Player.sharedPlayer().isControl && nowStateIndex != 0 && nowStateIndex != 1 && nowStateIndex != 16 && nowStateIndex != 17 && nowStateIndex != 18 && nowStateIndex != 19 && nowStateIndex != 21 && nowStateIndex != 20 && nowStateIndex != 22
                && nowStateIndex != 23 && nowStateIndex != 24 && nowStateIndex != 25 && nowStateIndex != 26 && nowStateIndex != 27 && nowStateIndex != 28 && nowStateIndex != 29 && nowStateIndex != 30 && nowStateIndex != 31 && nowStateIndex != 32 &&
                nowStateIndex != 33 && nowStateIndex != 34 && nowStateIndex != 35 && nowStateIndex != 36)
            {
                return;
            }
            // The active model selects the reward. With the normal model active, addEnergy(false)
            // is used. With the double model active, addEnergy(true) is used and the energy-tool
            // task KPI goes up by 1. Big energy adds (false,10) in both branches.
            if (!modelDouble.gameObject.activeSelf)
            {
                if (isBigEnergy)
                {
                    Player.sharedPlayer().ingamedatamanager.addBigEnergy(false,10);
                }
                else
                {
                    Player.sharedPlayer().ingamedatamanager.addEnergy(false);
                }
            }
            else
            {
                if (isBigEnergy)
                {
                    Player.sharedPlayer().ingamedatamanager.addBigEnergy(false,10);
                }
                else
                {
                    Player.sharedPlayer().ingamedatamanager.addEnergy(true);
                }
                //TASK
                TaskService.SharedTaskService.OnKPIChanged(
                    TaskService.TARGET_TYPE_GET_ENERGY_IN_ENERGY_TOOL, 1);
            }

            // The object is deactivated before it is returned, so it cannot trigger again while it
            // is pooled.
            gameObject.SetActive(false);
            ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
        }
    }

    private void Update()
    {
        distenceZ = transform.position.z - Player.sharedPlayer().transform.position.z;
        // The swap happens only one way and only while the normal model is still active. It is
        // undone by ResetDatas, not by leaving the tool's range.
        if (modelNormal.gameObject.activeSelf && ToolManager.sharedToolManager.inDoubleEnergy && distenceZ < JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.DOUBLE_ENERGY))
        {
            modelNormal.gameObject.SetActive(false);
            modelDouble.gameObject.SetActive(true);
        }
        // A negative distance means the pickup is behind the player. Once it falls below
        // GoSlepDis, it is returned to the pool without any reward.
        if (distenceZ < ObstacleManager.GoSlepDis)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
        }
    }


    public override void ResetDatas()
    {
        modelNormal.gameObject.SetActive(true);
        modelDouble.gameObject.SetActive(false);

    }
}
