/*
 * Runs two checks each frame after the base update. A monster that is ahead of the player, idle
 * and not yet running starts a scared run once the player comes within scareDistance, unless the
 * player has died or is in fever. While it is scared-running and at least
 * monsterSpeedLimitingDistance ahead, its speed is set once to the player's backed-up speed.
 * Setting either distance to 0 turns that check off.
 */
using UnityEngine;

/// <summary>
/// 小偷怪（E_N_T*）：玩家靠近到 scareDistance 内就受惊逃跑，跑远到 monsterSpeedLimitingDistance 后和玩家同速；
/// 被打死掉落钱袋（isDiamondMonster 时为钻石），数量为 everyCoinTreasure。
/// </summary>
public class ThiefMonster : Monster
{
    public float scareDistance;
    public float monsterSpeedLimitingDistance;
    public int everyCoinTreasure;
    public bool isDiamondMonster;

    /// <summary>
    /// Makes the speed match happen only once per run; it is cleared on reset and when the run
    /// stops.
    /// </summary>
    bool isOverSpeed;

    public override void AfterReset()
    {
        base.AfterReset();
        isOverSpeed = false;
    }

    public override void AfterUpdate()
    {
        if (scareDistance > 0f
            && distanceWithPlayer <= scareDistance
            && (transform.position.z - playerScript.transform.position.z) > 0
            && mosterState == MonsterState.IDEL
            && !isRuning
            && !playerScript.fallDie
            && !playerScript.crashDie
            && !playerScript.isFever)
        {
            MonsterRun(false);
        }

        if (distanceWithPlayer >= monsterSpeedLimitingDistance
            && monsterSpeedLimitingDistance > 0
            && (transform.position.z - playerScript.transform.position.z) > 0
            && mosterState == MonsterState.SCARERUN
            && !playerScript.fallDie && !playerScript.crashDie && !isOverSpeed)
        {
            SetMonsterSpeed(playerScript.roadFollower.speedBackup);
            isOverSpeed = true;
        }
    }

    public override void WhenStopRun()
    {
        isOverSpeed = false;
    }

    public override void GetMonsterTreasure()
    {
        if (isDiamondMonster)
        {
            // The same count field is used for both diamonds and coins.
            GetMonsterDiamond(everyCoinTreasure);
        }
        else
        {
            GetMonsterCoin(everyCoinTreasure);
        }
    }
}
