/*
 * Applies buffs described by BuffData rows to the current player and to game systems, and undoes
 * them later. GetBuff makes sure the tracking lists exist and passes the row to UserBuff. UserBuff
 * applies the effect by buffType and records the row in the lists it belongs to: all buffs, buffs
 * cleared on passing a checkpoint, and buffs cleared on death. It then shows an icon whose
 * callback removes the buff. KillBUFF reverses one buff type, and the KillAll-style methods call
 * it for every recorded row and then empty their list. Attack, max HP and monster blood changes
 * are summed in static totals, so a single removal subtracts everything at once.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class BuffManager : SingleTon<BuffManager>
{

    //累计增加的怪物血量
    //*****************给怪物血量加血通过该值来计算
    static int ALLMonsterNeedAddBlood = 0;
    //负面buff会加上的ATk需要时候清0
    static int PlayeAddATK = 0;
    //负面buff会加上的MAXBLOOD需要时候清0

    static int PlayeAddMAXHP = 0;
    //NeedMoveTime经过几个关卡会自动移除
    List<BuffData> NextLevelNeedKillBuffDatas = new List<BuffData>();
    //死亡需要移除的
    List<BuffData> DieNeedKillBuffDatas = new List<BuffData>();
    //英雄身上所有的BUFF
    List<BuffData> CurAllBuffDatas = new List<BuffData>();

    /// <summary>
    /// This flag is only stored and returned by the pause accessors and reset by ResetService; no
    /// other code in this class reads it.
    /// </summary>
    bool BuffisPause = false;
    #region  角色Get
    Player CurPlayer
    {
        get
        {
            // Fetched from Player.sharedPlayer on every access and never cached.
            return Player.sharedPlayer();
        }
    }
    #endregion


    #region  Get Buff


    public void GetBuff(BuffData CuAdd, string TuJin)

    {
        // The field initialisers already create these lists; the checks re-create any list that
        // has become null before UserBuff adds to it.
        if (NextLevelNeedKillBuffDatas == null)
        {
            NextLevelNeedKillBuffDatas = new List<BuffData>();
        }
        if (CurAllBuffDatas == null)
        {
            CurAllBuffDatas = new List<BuffData>();
        }
        if (DieNeedKillBuffDatas == null)
        {
            DieNeedKillBuffDatas = new List<BuffData>();
        }
        UserBuff(CuAdd);
    }
    #endregion

    public override void OnInitService()
    {
    }

    void UserBuff(BuffData CuAdd)
    {
        int AddV = 0;
        // Set to false for SHIELD, KNIEF and DOUBLE_ENERGY, so those buffs get no icon and
        // therefore no icon callback that calls KillBUFF.
        bool showBuffIcon = true;
        switch (CuAdd.buffType)
        {

            case BuffType.ATKUP:
            case BuffType.ATKDown:
                // The (int) cast truncates toward zero: a BuffAddValue of 2.7 adds 2 and -2.7 adds
                // -2. Every integer case below uses the same cast.
                AddV = (int)CuAdd.BuffAddValue;
                // ATKUP and ATKDown share one running total. For example, +10 followed by -4
                // leaves PlayeAddATK at 6, and one KillBUFF for either type subtracts that 6.
                PlayeAddATK += AddV;
                CurPlayer.ingamedatamanager.Addattack(AddV);
                break;
            case BuffType.HP:
                // The heal is not tracked, and KillBUFF has no HP case, so it is never undone.
                AddV = (int)CuAdd.BuffAddValue;
                CurPlayer.ingamedatamanager.addBlood(AddV);
                break;
            case BuffType.MaxHPUP:

            case BuffType.MaxHPDOWN:
                AddV = (int)CuAdd.BuffAddValue;
                // MaxHPUP and MaxHPDOWN share PlayeAddMAXHP, in the same way the attack types
                // share PlayeAddATK.
                PlayeAddMAXHP += AddV;
                CurPlayer.ingamedatamanager.AddMaxBlood(AddV);
                break;
            case BuffType.SCROE:
                AddV = (int)CuAdd.BuffAddValue;
                CurPlayer.ingamedatamanager.AddScore(AddV, false);
                break;
            case BuffType.SPEEDUP:
            case BuffType.SPEEDDOWN:
                // Both the value and the duration go to the player; KillBUFF later calls RestSpeed
                // for these types.
                CurPlayer.AddSpeed(CuAdd.BuffAddValue, CuAdd.BuffContinuTimes);
                break;
            case BuffType.LeftTimeAdd:
            case BuffType.LeftTimeJian:
                AddV = (int)CuAdd.BuffAddValue;
                // Changes the battle time through ToolManager. KillBUFF has no case for these
                // types, so the change stays.
                ToolManager.sharedToolManager.AddCJBattleT((int)CuAdd.BuffAddValue, false);
                break;
            case BuffType.MonsterBloodADD:
            case BuffType.MonsterBloodJIAN:
                AddV = (int)CuAdd.BuffAddValue;
                // The static total is updated before the player refreshes monster blood;
                // GetMonsterAddBlood returns this total.
                ALLMonsterNeedAddBlood += AddV;
                CurPlayer.RefreshMonsterBlood();
                break;
            case BuffType.MUTIPLE:
                // The float is passed without the int cast; GetBuffNeedShowAddCount shows this
                // value multiplied by 100.
                CurPlayer.ingamedatamanager.AddMultiple( CuAdd.BuffAddValue);
                break;
            case BuffType.SHIELD:
                showBuffIcon = false;
                // In this class these three effects are undone only by KillBUFF calls made from
                // the list-based kill methods.
                ToolManager.sharedToolManager.jinxShield.OnShield(CuAdd.BuffAddValue, true);
                break;
            case BuffType.KNIEF:
                showBuffIcon = false;
                ToolManager.sharedToolManager.jinxElectricKnief.OnElectricKnife(CuAdd.BuffAddValue, true);
                break;
            case BuffType.DOUBLE_ENERGY:
                showBuffIcon = false;
                ToolManager.sharedToolManager.jinxDoubleEnergy.OnDoubleEnergy(CuAdd.BuffAddValue, true);
                break;
            case BuffType.LVJING:
                AddV = (int)CuAdd.BuffAddValue;
                // The truncated value is passed to MgrSceneColor, and KillBUFF restores it with
                // HuanYuanLvJing.
                MgrSceneColor.instance.ChangeLvJingType(AddV);
                break;
            case BuffType.Camera_POS:
                AddV = (int)CuAdd.BuffAddValue;
                MgrSceneColor.instance.ChangeCamra(AddV);
                break;
            case BuffType.Player_Scale_Big:
            case BuffType.Player_Scale_Small:
                CurPlayer.SetPlayerScale(CuAdd.BuffAddValue, CuAdd.BuffContinuTimes);
                break;
            case BuffType.Contral_FanXiang:
                CurPlayer.SetPlayerisLeftRinghtFanXiang(true, CuAdd.BuffContinuTimes);

                break;
            case BuffType.HuoDong_Coin:
                AddV = (int)CuAdd.BuffAddValue;
                CurPlayer.ingamedatamanager.GetHuodongBi(AddV, true);
                break;
            case BuffType.AddJumpHeigh:
                CurPlayer.SetPlayerJumpHeigh(CuAdd.BuffAddValue, CuAdd.BuffContinuTimes);
                break;
            case BuffType.WALK_ONMOON:

                CurPlayer.AddSpeed(CuAdd.BuffAddValue, CuAdd.BuffContinuTimes);
                // Speed, a fixed jump height of 10 and a jump-up time of 2 are applied for the
                // same duration. KillBUFF resets all three.
                CurPlayer.SetPlayerJumpHeigh(10, CuAdd.BuffContinuTimes);
                CurPlayer.SetPlayerJumpUpTime(2f, CuAdd.BuffContinuTimes);
                break;
            // All five special types are killed first, including the type being applied, so at
            // most one of them is active at a time and picking the same one up again restarts it.
            // Each of these calls also removes that type's NewUI icon.
            case BuffType.ZIDONGDAGUAI:
                // 清除与其它特殊怪物的 buff 状态
                KillBUFF(BuffType.ZIDONGDAGUAI);
                KillBUFF(BuffType.JIN_SHEN);
                KillBUFF(BuffType.JIN_SHEN2);
                KillBUFF(BuffType.JIN_SHEN3);
                KillBUFF(BuffType.PLAYER_HUGE);

                CurPlayer.UseZiDongAttactMonster(CuAdd.BuffContinuTimes);
                break;
            case BuffType.JIN_SHEN:
                // 清除与其它特殊怪物的 buff 状态
                KillBUFF(BuffType.ZIDONGDAGUAI);
                KillBUFF(BuffType.JIN_SHEN);
                KillBUFF(BuffType.JIN_SHEN2);
                KillBUFF(BuffType.JIN_SHEN3);
                KillBUFF(BuffType.PLAYER_HUGE);

                CurPlayer.UseJinShen(CuAdd.BuffContinuTimes);
                break;
            case BuffType.JIN_SHEN2:
                // 清除与其它特殊怪物的 buff 状态
                KillBUFF(BuffType.ZIDONGDAGUAI);
                KillBUFF(BuffType.JIN_SHEN);
                KillBUFF(BuffType.JIN_SHEN2);
                KillBUFF(BuffType.JIN_SHEN3);
                KillBUFF(BuffType.PLAYER_HUGE);

                CurPlayer.UseJinShen2(CuAdd.BuffContinuTimes);
                break;
            case BuffType.JIN_SHEN3:
                // 清除与其它特殊怪物的 buff 状态
                KillBUFF(BuffType.ZIDONGDAGUAI);
                KillBUFF(BuffType.JIN_SHEN);
                KillBUFF(BuffType.JIN_SHEN2);
                KillBUFF(BuffType.JIN_SHEN3);
                KillBUFF(BuffType.PLAYER_HUGE);

                CurPlayer.UseJinShen3(CuAdd.BuffContinuTimes);
                break;
            case BuffType.PLAYER_HUGE:
                // 清除与其它特殊怪物的 buff 状态
                KillBUFF(BuffType.ZIDONGDAGUAI);
                KillBUFF(BuffType.JIN_SHEN);
                KillBUFF(BuffType.JIN_SHEN2);
                KillBUFF(BuffType.JIN_SHEN3);
                KillBUFF(BuffType.PLAYER_HUGE);

                // This is the only special buff that also passes BuffAddValue to the player.
                CurPlayer.UsePlayerHuge(CuAdd.BuffAddValue, CuAdd.BuffContinuTimes);
                break;

        }
        // Rows are added after the effect is applied. One row can enter both optional lists and
        // always enters CurAllBuffDatas. Each pickup adds the row again, so the same row can
        // appear several times.
        if (CuAdd.isPassCheckPointNeedKill)
        {
            NextLevelNeedKillBuffDatas.Add(CuAdd);
        }
        if (CuAdd.isDieNeedKill)
        {
            DieNeedKillBuffDatas.Add(CuAdd);
        }
        CurAllBuffDatas.Add(CuAdd);
        if (showBuffIcon)
        {
            // 特殊怪物特殊显示在最上边
            if (CuAdd.buffType == BuffType.ZIDONGDAGUAI || CuAdd.buffType == BuffType.JIN_SHEN || CuAdd.buffType == BuffType.JIN_SHEN2 || CuAdd.buffType == BuffType.JIN_SHEN3 || CuAdd.buffType == BuffType.PLAYER_HUGE)
            {
                // The five special types use the NewUI icon and then return, so they never also
                // get the normal icon. The callback kills by type, so for the attack types it
                // subtracts the whole total, for example both of two stacked +10 ATKUP buffs. The
                // row stays in the lists, so a later KillAll call runs KillBUFF for that type
                // again.
                GameBattleManager.instance.AddBattleGetBuffICONNewUI(CuAdd.buffType, CuAdd.BuffContinuTimes, () =>
                {
                    KillBUFF(CuAdd.buffType);
                });
                return;
            }

            GameBattleManager.instance.AddBattleGetBuffICON(CuAdd.buffType, CuAdd.BuffContinuTimes, () =>
            {
                KillBUFF(CuAdd.buffType);
            });
        }
    }

    /// <summary>
    /// Returns the number to display for a buff without applying it. For the listed types this is
    /// the truncated BuffAddValue. For MUTIPLE it is BuffAddValue × 100 truncated, so 0.25 becomes
    /// 25. Every other type, such as speed or the special buffs, returns 0.
    /// </summary>
    public int GetBuffNeedShowAddCount(BuffData CuAdd)
    {
        int AddV = 0;
        switch (CuAdd.buffType)
        {
            case BuffType.ATKUP:
            case BuffType.ATKDown:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.HP:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.MaxHPUP:

            case BuffType.MaxHPDOWN:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.SCROE:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.LeftTimeAdd:
            case BuffType.LeftTimeJian:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.MonsterBloodADD:
            case BuffType.MonsterBloodJIAN:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.MUTIPLE:
                AddV = (int)(CuAdd.BuffAddValue * 100);
                break;
            case BuffType.SHIELD:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.KNIEF:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.DOUBLE_ENERGY:
                AddV = (int)CuAdd.BuffAddValue;
                break;
            case BuffType.HuoDong_Coin:
                AddV = (int)CuAdd.BuffAddValue;
                break;
        }
        return AddV;
    }
    // 在清除关的时候做的处理
    public void KilAllNexLevellNeedKilBuff()
    {
        // Reverses each row's type in list order and then empties only this list. The same rows
        // stay in CurAllBuffDatas and DieNeedKillBuffDatas.
        if (NextLevelNeedKillBuffDatas != null)
        {
            for (int i = 0; i < NextLevelNeedKillBuffDatas.Count; i++)
            {
                // For the total-based types the first matching row subtracts the whole total and
                // sets it to 0. With two +10 ATKUP rows, the first call subtracts 20 and the
                // second subtracts 0.
                KillBUFF(NextLevelNeedKillBuffDatas[i].buffType);
            }
            NextLevelNeedKillBuffDatas.Clear();
        }

    }


    public void KillAllBuff()
    {
        // Called from ResetService. It empties only CurAllBuffDatas; the checkpoint and death
        // lists keep their rows.
        if (CurAllBuffDatas != null)
        {
            for (int i = 0; i < CurAllBuffDatas.Count; i++)
            {
                KillBUFF(CurAllBuffDatas[i].buffType);
            }
            CurAllBuffDatas.Clear();
        }
    }

    public void KillDieNeedMoveBuff()
    {
        // Works like the checkpoint pass, but over the rows that were flagged isDieNeedKill.
        if (DieNeedKillBuffDatas != null)
        {
            for (int i = 0; i < DieNeedKillBuffDatas.Count; i++)
            {
                KillBUFF(DieNeedKillBuffDatas[i].buffType);
            }
            DieNeedKillBuffDatas.Clear();
        }
    }

    void KillBUFF(BuffType CurBuffType)
    {
        // Types with no case here, such as HP, SCROE, LeftTime, MUTIPLE and HuoDong_Coin, have
        // nothing undone, but their icon is still removed below.
        switch (CurBuffType)
        {

            case BuffType.ATKUP:
            case BuffType.ATKDown:
                // Subtracts the whole accumulated amount and then zeroes it, so every stacked
                // ATKUP and ATKDown buff is reversed at once.
                CurPlayer.ingamedatamanager.Addattack(-PlayeAddATK);
                PlayeAddATK = 0;
                break;
            case BuffType.MaxHPUP:

            case BuffType.MaxHPDOWN:
                CurPlayer.ingamedatamanager.AddMaxBlood(-PlayeAddMAXHP);
                PlayeAddMAXHP = 0;
                break;
            case BuffType.SPEEDUP:
            case BuffType.SPEEDDOWN:
                CurPlayer.RestSpeed();
                break;
            case BuffType.MonsterBloodADD:
            case BuffType.MonsterBloodJIAN:
                // The guard skips the refresh when no monster blood change is accumulated, for
                // example when several rows of these types are killed in a row.
                if (ALLMonsterNeedAddBlood != 0)
                {
                    ALLMonsterNeedAddBlood = 0;
                    CurPlayer.RefreshMonsterBlood();
                }
                break;
            case BuffType.SHIELD:
                ToolManager.sharedToolManager.jinxShield.KillShield();
                break;
            case BuffType.KNIEF:
                ToolManager.sharedToolManager.jinxElectricKnief.KillElectricKnief();
                break;
            case BuffType.DOUBLE_ENERGY:
                ToolManager.sharedToolManager.jinxDoubleEnergy.KillDoubleEnergy();
                break;
            case BuffType.LVJING:
                MgrSceneColor.instance.HuanYuanLvJing();
                break;
            case BuffType.Camera_POS:
                MgrSceneColor.instance.HuanYuanCamera();
                break;
            case BuffType.Player_Scale_Big:
            case BuffType.Player_Scale_Small:
                CurPlayer.HuanYuanPlayerScale();
                break;
            case BuffType.Contral_FanXiang:
                CurPlayer.HuanYuanLeftRinghtFanXiang();
                break;
            case BuffType.AddJumpHeigh:
                CurPlayer.HuanYuanJumpHeigh();
                break;
            case BuffType.WALK_ONMOON:
                CurPlayer.RestSpeed();
                CurPlayer.HuanYuanJumpHeigh();
                CurPlayer.HuanYuanJumpUpTime();
                break;
            case BuffType.ZIDONGDAGUAI:
                CurPlayer.RemoveZiDongAttactMonster();
                break;
            case BuffType.JIN_SHEN:
                CurPlayer.RemoveJinShen();
                break;
            case BuffType.PLAYER_HUGE:
                CurPlayer.RemovePlayerHuge();
                break;
            case BuffType.JIN_SHEN2:
                CurPlayer.RemoveJinShen2();
                break;
            case BuffType.JIN_SHEN3:
                CurPlayer.RemoveJinShen3();
                break;
		}

        // 特殊怪物特殊显示在最上边
        if (CurBuffType == BuffType.ZIDONGDAGUAI || CurBuffType == BuffType.JIN_SHEN || CurBuffType == BuffType.JIN_SHEN2 || CurBuffType == BuffType.JIN_SHEN3 || CurBuffType == BuffType.PLAYER_HUGE)
        {
            // The special types only ever get the NewUI icon, so only that icon is removed for
            // them.
            GameBattleManager.instance.RemoveBattleGetBuffICONNewUI(CurBuffType);
            return;
        }

        GameBattleManager.instance.RemoveBattleGetBuffICON( CurBuffType );
    }

    public bool GetBuffisPause()
    {
        return BuffisPause;
    }
    public void SetBuffisPause(bool isPause)
    {
        BuffisPause = isPause;
    }
    public int GetMonsterAddBlood()
    {
        return ALLMonsterNeedAddBlood;
    }

    /// <summary>
    /// Runs the base reset first, then reverses every recorded buff and clears the pause flag.
    /// </summary>
    public override void ResetService()
    {
        base.ResetService();
        KillAllBuff();
        SetBuffisPause(false);

    }
}
