/*
 * Runs a check every frame. While auto run or auto attack is on, it sends the down input whenever
 * a living, attackable monster is in the player's lane within attack range ahead.
 */
using UnityEngine;

/// <summary>
/// 自动跑管理：自动挂机或使用自动打怪道具时（isZiDongRun、isZiDongDaGuai），
/// 玩家所在跑道前方攻击距离内有怪物就自动下潜翻滚攻击，代替玩家的下滑操作
/// </summary>
public class AutoRunControl : MonoBehaviour
{
    /// <summary>
    /// The same input code is checked with isCanDoUserInput and then sent with UserInput.
    /// </summary>
    private const int DownInput = 3;

    private Player player;

    void Start()
    {
        player = GetComponent<Player>();
    }

    void Update()
    {
        if (player == null || (!player.isZiDongRun && !player.isZiDongDaGuai))
        {
            return;
        }
        // Skipped during a roll, so the down command is not resent mid-roll.
        if (player.basicMovement.isRoll || !player.isCanDoUserInput(DownInput))
        {
            return;
        }
        if (HasMonsterAhead())
        {
            player.UserInput(DownInput);
        }
    }

    private bool HasMonsterAhead()
    {
        int roadIndex = player.basicLeftRigthMovement.GetNowRoadIndex();
        float attackLength = player.GetAttactMonsterLength();
        foreach (Monster monster in FindObjectsOfType<Monster>())
        {
            float ahead = monster.transform.position.z - transform.position.z;
            // ahead must lie in (0, attackLength]: with a length of 5, a monster 3 ahead counts,
            // while one 6 ahead or level with the player does not.
            if (!monster.isDie && monster.canAttackedByPlayer && ahead > 0f && ahead <= attackLength
                && monster.basicLeftRigthMovement != null && monster.basicLeftRigthMovement.GetNowRoadIndex() == roadIndex)
            {
                return true;
            }
        }
        return false;
    }
}
