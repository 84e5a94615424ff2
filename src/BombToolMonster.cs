/*
 * Bomb-carrying monster. When it stops after a hit-back it casts rays for other monsters in bomb
 * range, and if one is found it posts a bomb notification with its position. The shared static
 * flag monsterIsInrang is cleared before that check, and Attack reads it right after posting, so
 * the monster disappears only if the flag is true again by then. At a storage point the monster
 * hides itself and sends a pooled chest, with a pooled cube as its model, toward the player.
 * Several base behaviours are overridden to do nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 炸弹工具类怪
/// </summary>
public class BombToolMonster : Monster
{
    /// <summary>
    /// Shared by all bomb monsters and settable through SetIsHaveMonsterInRange; both stop-move
    /// overrides set it to false before BombAttack runs.
    /// </summary>
    public static bool monsterIsInrang = true;
    /// <summary>
    /// Seconds passed to ChestManager.StartChestMove for the chest's final flight to the player.
    /// </summary>
    public float moveToPlayerTime = 0.5f;
    private GameObject chestParent;

    public static void SetIsHaveMonsterInRange(bool haveMonster)
    {
        monsterIsInrang = haveMonster;
    }

    /// <summary>
    /// 走击退
    /// </summary>
    public override void MonsterHitBackStopMove()
    {
        monsterIsInrang = false;
        MonsterbasicMovement.StopMove(false);
        isLookAtPlayer = true;
        mosterState = MonsterState.IDEL;
        BombAttack();
    }

    private void BombAttack()
    {
        // With no monster ahead or behind, no notification is posted and this monster stays active
        // and idle.
        if (!GetIsHaveMonsterForward())
            return;
        Attack();
    }

    private RaycastHit hitInfo;
    private Ray rayForward;
    private Ray rayBack;
    public void Attack()
    {
        var a = new Hashtable();
        a.Add("bombPostion", transform.GetChild(0).position);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_IN_BOMB_RANGE_MONTSER, a);
        if (monsterIsInrang)
        {
            MonsterDie();
        }
    }

    private bool GetIsHaveMonsterForward()
    {
        // The bomb range from the tool service limits both rays.
        var inGameToolRange = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetInGameToolRange(JINX_TOOL_TYPE.BOMB);
        rayForward.origin = transform.GetChild(0).position;
        rayForward.direction = transform.GetChild(0).forward.normalized;
        rayBack.origin = transform.GetChild(0).position;
        rayBack.direction = -transform.GetChild(0).forward.normalized;
        // Only colliders on layer 21 count as hits.
        int layer_mask = 1 << 21;
        // A hit straight ahead of the first child or straight behind it is enough, and the forward
        // ray is tried first.
        if (Physics.Raycast(rayForward, out hitInfo, inGameToolRange, layer_mask))
        {
            return true;
        }
        if (Physics.Raycast(rayBack, out hitInfo, inGameToolRange, layer_mask))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 走远距离击退
    /// </summary>
    public override void MonsterDieStopMove()
    {
        monsterIsInrang = false;
        MonsterbasicMovement.StopMove(true);
        backDieTotalTime = 0;
        mosterState = MonsterState.IDEL;
        BombAttack();
    }

    public override void AddNotifacation()
    {
    }

    public override void AttactedByShield()
    {
    }

    /// <summary>
    /// Fixes the movement position and hides the object; isReturn is not used.
    /// </summary>
    public override void MonsterDie(bool isReturn = false)
    {
        MonsterbasicMovement.SetFixPostion(true);
        gameObject.SetActive(false);
    }

    public void MonsterInStoragePointDie(float destinationY)
    {
        MonsterbasicMovement.SetFixPostion(true);
        gameObject.SetActive(false);
        // Pool callbacks are nested: first the chest container is taken and any leftover child
        // from earlier use is returned to the pool, then a cube is fetched and attached as the new
        // chest model.
        ObjectPool.DefaultObjectPool.GetObjectFromPool("chestParent", (gameobject) =>
        {
            chestParent = gameobject;
            if (chestParent.transform.childCount > 0)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(chestParent.transform.GetChild(0).gameObject);
            }
            // The first child's position is read after this object has been deactivated.
            chestParent.transform.position = transform.GetChild(0).position;
            string chestName = Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetChestIdByCurrentDifficultLevel();
            ObjectPool.DefaultObjectPool.GetObjectFromPool("InGameTestCube", (GameObject) =>
            {
                GameObject childChest = GameObject;
                chestParent.GetComponent<ChestManager>().SetChestId(chestName);
                childChest.layer = 0;
                childChest.transform.parent = chestParent.transform;
                childChest.transform.localPosition = Vector3.zero;
                childChest.transform.localScale = Vector3.one;
                // dis is how far the chest is ahead of the player along z. The destination keeps
                // the chest's z, uses the lane index times 3 for x and destinationY for y, so lane
                // 1 with destinationY 2 gives (3, 2, z).
                float dis = chestParent.transform.position.z - playerScript.transform.position.z;
                chestParent.GetComponent<ChestManager>().StartChestMove(dis, moveToPlayerTime, new Vector3(basicLeftRigthMovement.GetNowRoadIndex() * 3, destinationY, chestParent.transform.position.z));
            });
        });
    }

    public override void CloseColliderWithDelay(MonsterState state, bool isfromPlayer = false)
    {
    }

    public override void CoinBonus()
    {
    }
}
