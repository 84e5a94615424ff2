/*
 * Resolves contact between a monster's attack collider and the player collider named
 * "PlayerNoumenon". OnTriggerEnter drops the hit on many player conditions, some read as
 * FaLaoHuHang-decoded values compared with fixed codes. Outside fever, it hits the monster through
 * SetMonsterStartAttackNeedDo and the player through CantrolPlayerBlood, or diverts to
 * SetMonsterByWuDiAttack when one decoded value matches. In fever it resets the score multiplier,
 * posts an energy notification and runs the monster's fever attack. Unbroken shield monsters in
 * another lane also push the player sideways, with beAttacking and a 0.1 s coroutine preventing
 * repeat pushes.
 */
using System.Collections;
using UnityEngine;

public class MonsterAttackTrigger : MonoBehaviour
{
    /// <summary>
    /// Owner name cached at Start. An owner named "Enemy" never reacts to the player.
    /// </summary>
    private string gameobjectname;

    private Monster _monster;

    private Player playerScript => Player.sharedPlayer();

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    /// <summary>
    /// Looked up lazily two parents up and cached. Unity's overloaded == treats a destroyed
    /// component as null, so it is then looked up again.
    /// </summary>
    private Monster monster
    {
        get
        {
            if (_monster == null)
            {
                _monster = base.transform.parent.parent.GetComponent<Monster>();
            }
            return _monster;
        }
    }

    private void Start()
    {
        gameobjectname = monster.gameObject.name;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Covers a trigger firing before Start has cached the name.
        if (string.IsNullOrEmpty(gameobjectname))
        {
            gameobjectname = monster.gameObject.name;
        }
        if (gameobjectname == "Enemy" || !(other.gameObject.name == "PlayerNoumenon"))
        {
            return;
        }
        // Lane equality decides several later branches: off-lane contacts only hurt or knock back
        // certain monster types.
        bool sameLane = monster.basicLeftRigthMovement.GetNowRoadIndex() == playerScript.basicLeftRigthMovement.GetNowRoadIndex();
        // Each value is decoded through FaLaoHuHang.JieFaLaoZheng and compared with a fixed code;
        // a match blocks the hit below.
        bool isAOTNiuBi = FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399;
        bool isInTianShengXiaFang = FaLaoHuHang.JieFaLaoZheng(playerScript.GetIsTianShengXiaFang()) == 1121;
        bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
        // The hit is ignored if the player is dead, falling, crashed, rebirthing, diving down,
        // already crashing into this same monster, protected by a matching code, or shielded by
        // ToolManager.
        if (isAOTNiuBi || !playerScript.alive || playerScript.fallDie || playerScript.crashDie || playerScript.rebirthManager.isRebirthing || playerScript.basicMovement.isDiveDown || playerScript.rayCastManager.beCrashObj_1 == base.transform.parent.parent.gameObject || playerScript.rayCastManager.beCrashObj_2 == base.transform.parent.parent.gameObject || isInTianShengXiaFang || isHuge || ToolManager.sharedToolManager.inShield)
        {
            return;
        }
        // Special monsters of these two xingxiang types only make contact when they are in the
        // player's lane.
        if (monster.isSpecialMonster && (monster.GetMonsterXingxiang() == MonsterXingXiangType.GoodSnowMan || monster.GetMonsterXingxiang() == MonsterXingXiangType.Xiong) && !sameLane)
        {
            return;
        }
        if (!playerScript.isRealLive())
        {
            return;
        }
        if (!playerScript.isFever)
        {
            bool num2 = FaLaoHuHang.JieFaLaoZheng(playerScript.JinShenDuiGuai) == 925;
            // The hit is also ignored during the fever camera animation, when the monster cannot
            // be attacked, when the decoded JinShenDuiGuai code matches, or when a crash object's
            // name starts with "E_F".
            if (playerScript.feverModeManager.isPlayInCameraAnimation || !monster.canAttackedByPlayer || num2 || (playerScript.rayCastManager.beCrashObj_1 != null && playerScript.rayCastManager.beCrashObj_1.name.StartsWith("E_F")) || (playerScript.rayCastManager.beCrashObj_2 != null && playerScript.rayCastManager.beCrashObj_2.name.StartsWith("E_F")))
            {
                return;
            }
            // On this code the monster takes the hit and the player loses no blood.
            if (FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GuaiDBSi) == 824)
            {
                SetMonsterByWuDiAttack();
                return;
            }
            // The shield push happens in addition to the normal monster and blood steps below, not
            // instead of them.
            if (monster.GetComponent<ShieldMonster>() != null && !monster.GetComponent<ShieldMonster>().isBreakShield && !sameLane)
            {
                PlayerBeShildMonsterAttacked();
            }
            SetMonsterStartAttackNeedDo();
            CantrolPlayerBlood();
        }
        else
        {
            // Fever contact skips blood loss entirely. Instead it drops the fever score multiplier
            // to 1 and notifies listeners to reduce energy.
            playerScript.ingamedatamanager.SetFeverScoreMultiplier(1);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REDUCE_ENERGY_PERATTACTED);
            monster.FeverMontserAttackPlayer();
            GameBattleManager.instance.ShowHurtCover();
        }
    }

    private void CantrolPlayerBlood()
    {
        bool sameLane = monster.basicLeftRigthMovement.GetNowRoadIndex() == playerScript.basicLeftRigthMovement.GetNowRoadIndex();
        // Types are compared by exact class name, so subclasses of these types take the final else
        // branch.
        if (monster.GetType().ToString() == "SpecialMonster" || monster.GetType().ToString() == "ThiefMonster")
        {
            if (sameLane)
            {
                SubPlayerBlood();
            }
        }
        else if (monster.GetType().ToString() == "HugeMonster")
        {
            // A HugeMonster kills outright. The death statistic is only counted while the newbie
            // guide service reports that guide as not yet occurred.
            playerScript.ingamedatamanager.SubBloodToDeath(false, DIEWAY.MonsterKill);
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(24))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addPlayerDieByHMTimes(1);
            }
        }
        else
        {
            SubPlayerBlood();
        }
    }

    private void SetMonsterByWuDiAttack()
    {
        // Off-lane contacts do nothing in this mode.
        if (!(monster.basicLeftRigthMovement.GetNowRoadIndex() == playerScript.basicLeftRigthMovement.GetNowRoadIndex()))
        {
            return;
        }
        if (monster.GetType().ToString() == "MagicMonster")
        {
            monster.GetComponent<MagicMonster>().SetMonsterBlood(isAttack: false);
        }
        else if (monster.GetType().ToString() == "ShieldMonster")
        {
            monster.GetComponent<ShieldMonster>().SetMonsterBlood(isAttack: false);
        }
        else if (monster.GetType().ToString() == "SpecialMonster")
        {
            monster.MonsterBackMove(true, MonsterState.DIEBACK, false, true, false, false, true, true);
        }
        else if (monster.GetType().ToString() == "HugeMonster")
        {
            monster.GetComponent<HugeMonster>().SetMonsterBlood(isAttack: false);
        }
        else if (monster.GetType().ToString() == "FlyMonster")
        {
            // FlyMonster returns here and so skips the blood-based knockback below.
            monster.MonsterBackMove(true, MonsterState.DIEBACK, false, false, false, false, false, false);
            return;
        }
        else
        {
            monster.SetMonsterBlood(isAttack: false);
        }
        // SpecialMonster was already sent to DIEBACK above. For other types the remaining blood
        // picks the outcome: above 0 gives BEATTACKBACK, and 0 or less gives DIEBACK.
        if (monster.GetType().ToString() != "SpecialMonster")
        {
            bool isThief = monster.GetType().ToString() == "ThiefMonster";
            if (monster.monsterBlood > 0f)
            {
                monster.MonsterBackMove(true, MonsterState.BEATTACKBACK, true, true, false, isThief, true, false);
            }
            else
            {
                monster.MonsterBackMove(true, MonsterState.DIEBACK, true, true, false, isThief, true, false);
            }
        }
    }

    private void SubPlayerBlood()
    {
        // Does nothing while feverModeManager reports fever.
        if (!playerScript.feverModeManager.isInFever)
        {
            playerScript.jinxSpeedManager.OnRollAcceleratorEndImmediately();
            // With exactly one blood left this hit is the last, so diePost is raised and the death
            // sound plays before the damage is applied.
            if (playerScript.ingamedatamanager.getBlood() == 1)
            {
                if (!playerScript.diePost)
                {
                    playerScript.diePost = true;
                }
                mAudioService.PlaytAudio("KnockToDeath");
            }
            if (monster.GetType().ToString() != "SpecialMonster")
            {
                // The damage is the monster's ATK negated and passed through FaLaoHuHang.JiaFaLao.
                // Only the first argument differs for SpecialMonster.
                playerScript.ingamedatamanager.BeiDaLePe(true, FaLaoHuHang.JiaFaLao(-monster.GetMonsterATK()));
            }
            else
            {
                playerScript.ingamedatamanager.BeiDaLePe(false, FaLaoHuHang.JiaFaLao(-monster.GetMonsterATK()));
            }
            monster.ClearPerfectAttackMutiple(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Fires for any collider leaving, not only the player.
        monster.ResetIdelState();
    }

    private IEnumerator WaitSetBeAttack()
    {
        yield return new WaitForSeconds(0.1f);
        // Runs 0.1 s after a shield push and reopens PlayerBeShildMonsterAttacked for the next
        // push.
        playerScript.beAttacking = false;
    }

    private void SetMonsterStartAttackNeedDo()
    {
        // The sound plays on every qualifying contact, but the monster only reacts when it is in
        // the player's lane and is not a FlyMonster.
        monster.PlayAttackSound();
        if (!(monster.basicLeftRigthMovement.GetNowRoadIndex() == playerScript.basicLeftRigthMovement.GetNowRoadIndex()) || monster.GetType().ToString() == "FlyMonster")
        {
            return;
        }
        monster.SetBackDirection(Vector3.zero, false, AttackType.NONE);
        if (monster.GetType().ToString() == "MagicMonster")
        {
            monster.GetComponent<MagicMonster>().SetMonsterBlood(isAttack: false);
        }
        else if (monster.GetType().ToString() == "ShieldMonster")
        {
            monster.GetComponent<ShieldMonster>().SetMonsterBlood(isAttack: false);
        }
        else if (monster.GetType().ToString() != "ThiefMonster")
        {
            monster.SetMonsterBlood(isAttack: false);
        }
        if (monster.GetType().ToString() == "SpecialMonster")
        {
            monster.MonsterBackMove(true, MonsterState.DIEBACK, false, true, false, false, true, true);
        }
        else if (monster.GetComponent<BombToolMonster>() != null)
        {
            // A BombToolMonster always gets BEHITBACK, whatever blood it has left.
            monster.MonsterBackMove(true, MonsterState.BEHITBACK, false, true, false, false, false, false);
        }
        else if (monster.monsterBlood > 0f)
        {
            monster.MonsterBackMove(true, MonsterState.BEATTACKBACK, true, true, false, false, true, false);
        }
        else
        {
            monster.MonsterBackMove(true, MonsterState.DIEBACK, true, true, false, false, true, false);
        }
    }

    private void PlayerBeShildMonsterAttacked()
    {
        if (!playerScript.beAttacking)
        {
            // A player lane index lower than or equal to the monster's steers left, otherwise
            // right. Mid-turn, the last operation index (0 or 1) is set instead of issuing new
            // input.
            if (playerScript.GetComponent<BasicLeftRigthMovement>().GetNowRoadIndex() <= monster.basicLeftRigthMovement.GetNowRoadIndex())
            {
                if (playerScript.basicLeftRigthMovement.isTurnning)
                {
                    playerScript.PublicSetRecoverLastOperateIndex(0);
                }
                else
                {
                    playerScript.UserInput(OpreationFlag.LEFT);
                }
            }
            else
            {
                if (playerScript.basicLeftRigthMovement.isTurnning)
                {
                    playerScript.PublicSetRecoverLastOperateIndex(1);
                }
                else
                {
                    playerScript.UserInput(OpreationFlag.RIGHT);
                }
            }
            // beAttacking blocks further pushes until WaitSetBeAttack clears it.
            playerScript.beAttacking = true;
            playerScript.beMonsterAttackToClimb = true;
            StartCoroutine(WaitSetBeAttack());
        }
    }
}
