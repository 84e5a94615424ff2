/*
 * Turns gameplay events into task-progress updates keyed by RenWuTargetType and fans each update
 * out to registered task services and the ChengJiu data service. Public event methods map their
 * arguments to one or more target types and call four dispatch methods. AddRenWuJinDu and
 * RefreshMaxRenWuJinDu reach every IRenWuService in registration order and then the ChengJiu
 * service, while the two ARound methods reach only the registered services. The renWuService list
 * is the only state held here, so events arriving before AddRenWuService reach only ChengJiu.
 * Counts travel as strings and are not parsed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class RenWuJianTingManager
{
    
        #region 接受监听计数

        #region 非变通监听类

        /// <summary>
        /// Feeds both the plain path (services plus ChengJiu) and the ARound path, so one relive
        /// counts toward both kinds of task.
        /// </summary>
        public void AddRebrithTimes(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiReliveTimes, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiReliveTimes, value);
        }

        /// <summary>
        /// Score reaches only the plain path; services never get an AddRenWuJinDuARound call for
        /// LeiJiScore from here.
        /// </summary>
        public void AddScore(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiScore, value);
        }

        /// <summary>
        /// Like AddRebrithTimes, this feeds both paths with the same target and value.
        /// </summary>
        public void AddCompleteLevelFullBloodTimes(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiFullBloodPassLevel, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiFullBloodPassLevel, value);
        }

        public void AddEnterFeverTimesTimes(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiEnterFeverTimes, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiEnterFeverTimes, value);
        }

        public void AddGetGameToolCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiGetSaiQianGameTool, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiGetSaiQianGameTool, value);
        }

        /// <summary>
        /// Using a SaiQian tool feeds only the plain path, while getting one (AddGetGameToolCount)
        /// feeds both.
        /// </summary>
        public void AddUseSaiQianGameToolCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiUseSaiQianGameTool, value);
        }

        public void AddUseSpeedUpCiShu(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiUseSpeedUpCiShu, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiUseSpeedUpCiShu, value);
        }

        public void AddPerfect(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiPerfect, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiPerfect, value);
        }
        /// <summary>
        /// The target here is leiJiCombo, a different member from the MaxCombo that RefreshMaxCombo
        /// feeds.
        /// </summary>
        public void AddCombo(string value)
        {
            AddRenWuJinDu(RenWuTargetType.leiJiCombo, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.leiJiCombo, value);
        }

        public void AddVelveRenZouBi(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiVelveRenZouBi, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiVelveRenZouBi, value);
        }

        public void AddGetBattleTool(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiGetBattleTool, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeiJiGetBattleTool, value);
        }
        //累积的通关任务的添加进度
        public void AddLeiJiTravelPassLevel(GAMEPLAYMODE curPlayModel ,string value)
        {
            // Each of the four travel modes maps to its own LeiJi*TravelLevel target. Any other
            // mode, DARK for one, falls into default and records nothing. Only the plain path is
            // fed, so ARound tasks get no pass count from here.
            switch (curPlayModel)
            {
                case GAMEPLAYMODE.JINXEVENT:
                   AddRenWuJinDu(RenWuTargetType.LeiJiEventTravelLevel, value);
                    break;
                case GAMEPLAYMODE.EASYTTRAVEL:
                    AddRenWuJinDu(RenWuTargetType.LeiJiEasyTravelLevel, value);
                    break;
                case GAMEPLAYMODE.TRAVEL:
                    AddRenWuJinDu(RenWuTargetType.LeiJiNormalTravelLevel, value);
                    break;
                case GAMEPLAYMODE.HELLTTRAVEL:
                    AddRenWuJinDu(RenWuTargetType.LeiJiHardTravelLevel, value);
                    break;
                default: break;
            }
        }

        #region 成就上限 因为成就比较特殊

        /// <summary>
        /// Max refreshes pass the value to RefreshMaxRenWuJinDu, which reaches the services and
        /// ChengJiu's RefreshMaxValue, instead of adding it to a total. LeiJiReliveTimes therefore
        /// receives both additions (AddRebrithTimes) and max refreshes. No ARound refresh is made
        /// here.
        /// </summary>
        public void RefreshMaxRebrithTimes(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiReliveTimes, value);
        }

        public void RefreshMaxTravel(GAMEPLAYMODE mode, string value)
        {
            // The two calls in each case use different targets: the LeiJi*TravelLevel target
            // shared with AddLeiJiTravelPassLevel for the plain path, and a separate
            // *TravelMaxLevel target for the ARound path. Example: HELLTTRAVEL with "12" refreshes
            // LeiJiHardTravelLevel and HardTravelMaxLevel with "12". Modes other than these four
            // change nothing.
            switch (mode)
            {
                case GAMEPLAYMODE.EASYTTRAVEL:
                    RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiEasyTravelLevel, value);
                    RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.EasyTravelMaxLevel, value);
                    break;
                case GAMEPLAYMODE.TRAVEL:
                    RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiNormalTravelLevel, value);
                    RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.NormalTravelMaxLevel, value);
                    break;
                case GAMEPLAYMODE.HELLTTRAVEL:
                    RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiHardTravelLevel, value);
                    RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.HardTravelMaxLevel, value);
                    break;
                case GAMEPLAYMODE.JINXEVENT:
                    RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiEventTravelLevel, value);
                    RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.EventTravelMaxLevel, value);
                    break;
                default: break;
            }
        }
        

        /// <summary>
        /// Speed-up and perfect refreshes reuse the LeiJi targets of their Add counterparts and
        /// skip the ARound path.
        /// </summary>
        public void RefreshMaxUseSpeedUpCiShu(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiUseSpeedUpCiShu, value);
        }

        public void RefreshMaxPerfect(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.LeiJiPerfect, value);
        }
        /// <summary>
        /// Combo, fever and score refreshes use dedicated Max* targets on both paths, so they never
        /// touch the LeiJi targets their Add counterparts feed.
        /// </summary>
        public void RefreshMaxCombo(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.MaxCombo, value);
            RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.MaxCombo, value);
        }
        
        public void RefreshMaxEnterFeverTimesTimes(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.MaxEnterFeverTimes, value);
            RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.MaxEnterFeverTimes, value);
        }

        public void RefreshMaxScore(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.MaxScore, value);
            RefreshMaxValueARoundRenWuJinDu(RenWuTargetType.MaxScore, value);
        }

        #endregion
        #endregion
        #region 单次任务监听
        #region 击杀怪物

        /// <summary>
        /// The six OnKill* entries differ only in the MonsterType they pass; each hands the attack
        /// direction through unchanged to KillMonsterRenWuTongJi.
        /// </summary>
        public void OnKillFlyMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.FlyGuai, value);
        }


        public void OnKillNormalMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.NormalMonster, value);
        }

        public void OnKillHugeMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.JuGuai, value);
        }

        public void OnKillMagicMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.FaShiGuai, value);
        }

        public void OnKillThiefMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.ThiefGuai, value);
        }

        public void OnKillHuDunMonster(AttactMonsterType attackType, string value)
        {
            KillMonsterRenWuTongJi(attackType, MonsterType.DuiGuai, value);
        }

        /// <summary>
        /// One kill is counted four ways, each through both the plain and ARound paths: by
        /// direction and monster type, by direction for any monster, by monster type for any
        /// direction, and as KillAnyMonster. Example: OnKillHugeMonster(Up, "1") adds "1" to
        /// UpKillHugeMonster, UpKillAnyMonster, AllKillHugeMonster and KillAnyMonster. Each
        /// registered service then sees four AddRenWuJinDu and four AddRenWuJinDuARound calls, and
        /// ChengJiu sees four AddLeiJiCount calls.
        /// </summary>
        private void KillMonsterRenWuTongJi(AttactMonsterType attackType, MonsterType CurGuaiType, string value)
        {
            KillMonsterByFangXiangAndTypeTongji(attackType, CurGuaiType, value);
            KillAnyMonsterByFangXiangTongji(attackType, value);
            KillAnyFangXiangByMonsterTongji(CurGuaiType, value);
            AddRenWuJinDu(RenWuTargetType.KillAnyMonster, value);
            AddLeiJiARoundRenWuJinDu(RenWuTargetType.KillAnyMonster, value);
        }

        /// <summary>
        /// Resolves one of 36 targets (six directions by six monster types) and sends it to both
        /// paths.
        /// </summary>
        private void KillMonsterByFangXiangAndTypeTongji(AttactMonsterType attackType, MonsterType CurGuaiType,
            string value)
        {
            #region 最内部方法

            //使用方向的任务
            RenWuTargetType GetCurRenWuType()
            {
                // Starts as None, so a direction or monster type that no case below matches leaves
                // None as the result. The caller forwards None unchanged to both paths.
                RenWuTargetType curRenWuType = RenWuTargetType.None;
                // The outer switch picks the direction and the inner switch the monster type; for
                // example, Left with FaShiGuai gives LeftKillMagicMonster.
                switch (attackType)
                {
                    case  AttactMonsterType.Up://向上
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.UpKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.UpKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.UpKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.UpKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.UpKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.UpKillHuDunMonster;
                                break;
                        }

                        break;
                    case  AttactMonsterType.Left://向左
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.LeftKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.LeftKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.LeftKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.LeftKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.LeftKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.LeftKillHuDunMonster;
                                break;
                        }

                        break;
                    
                    case  AttactMonsterType.Right://向右
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.RightKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.RightKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.RightKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.RightKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.RightKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.RightKillHuDunMonster;
                                break;
                        }

                        break;
                    
                    case  AttactMonsterType.Down://向下
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.DownKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.DownKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.DownKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.DownKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.DownKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.DownKillHuDunMonster;
                                break;
                        }

                        break;
                    
                    case  AttactMonsterType.AOE://AOE类型
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.AOEKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.AOEKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.AOEKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.AOEKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.AOEKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.AOEKillHuDunMonster;
                                break;
                        }

                        break;
                    case  AttactMonsterType.CaiTou://踩头类型
                        switch (CurGuaiType)
                        {
                            case MonsterType.NormalMonster:
                                curRenWuType = RenWuTargetType.CaiTouKillNormalMonster;
                                break;
                            case MonsterType.JuGuai:
                                curRenWuType = RenWuTargetType.CaiTouKillHugeMonster;
                                break;
                            case MonsterType.FaShiGuai:
                                curRenWuType = RenWuTargetType.CaiTouKillMagicMonster;
                                break;
                            case MonsterType.ThiefGuai:
                                curRenWuType = RenWuTargetType.CaiTouKillThiefMonster;
                                break;
                            case MonsterType.FlyGuai:
                                curRenWuType = RenWuTargetType.CaiTouKillFlyMonster;
                                break;
                            case MonsterType.DuiGuai:
                                curRenWuType = RenWuTargetType.CaiTouKillHuDunMonster;
                                break;
                        }

                        break;
                }

                return curRenWuType;
            }

            #endregion

            // The local function reads attackType and CurGuaiType from this method's parameters,
            // which is why it takes no arguments.
            RenWuTargetType curRenWuType = GetCurRenWuType();
            AddRenWuJinDu(curRenWuType, value);
            AddLeiJiARoundRenWuJinDu(curRenWuType, value);
        }


        /// <summary>
        /// Unlike the typed lookup, an unmatched direction here makes no call at all.
        /// </summary>
        private void KillAnyMonsterByFangXiangTongji(AttactMonsterType attackType, string value)
        {
            switch (attackType)
            {
                case  AttactMonsterType.Up://向上
                    AddRenWuJinDu(RenWuTargetType.UpKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.UpKillAnyMonster, value);
                    break;
                case  AttactMonsterType.Left://向左
                    AddRenWuJinDu(RenWuTargetType.LeftKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.LeftKillAnyMonster, value);
                    break;
                
                case  AttactMonsterType.Right://向右
                    AddRenWuJinDu(RenWuTargetType.RightKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.RightKillAnyMonster, value);
                    break;
                
                case  AttactMonsterType.Down://向下
                    AddRenWuJinDu(RenWuTargetType.DownKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.DownKillAnyMonster, value);
                    break;
                case  AttactMonsterType.AOE://AOE类型
                    AddRenWuJinDu(RenWuTargetType.AOEKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AOEKillAnyMonster, value);
                    break;
                case  AttactMonsterType.CaiTou://踩头类型
                    AddRenWuJinDu(RenWuTargetType.CaiTouKillAnyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.CaiTouKillAnyMonster, value);
                    break;
            }
        }

        /// <summary>
        /// Feeds the All* target for the monster type whatever the direction was; an unlisted type
        /// makes no call.
        /// </summary>
        private void KillAnyFangXiangByMonsterTongji(MonsterType CurGuaiType, string value)
        {
            switch (CurGuaiType)
            {
                case MonsterType.NormalMonster:
                    AddRenWuJinDu(RenWuTargetType.AllKillNormalMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillNormalMonster, value);
                    break;
                case MonsterType.JuGuai:
                    AddRenWuJinDu(RenWuTargetType.AllKillHugeMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillHugeMonster, value);
                    break;
                case MonsterType.FaShiGuai:
                    AddRenWuJinDu(RenWuTargetType.AllKillMagicMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillMagicMonster, value);
                    break;
                case MonsterType.ThiefGuai:
                    AddRenWuJinDu(RenWuTargetType.AllKillThiefMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillThiefMonster, value);
                    break;
                case MonsterType.FlyGuai:
                    AddRenWuJinDu(RenWuTargetType.AllKillFlyMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillFlyMonster, value);
                    break;
                case MonsterType.DuiGuai:
                    AddRenWuJinDu(RenWuTargetType.AllKillHuDunMonster, value);
                    AddLeiJiARoundRenWuJinDu(RenWuTargetType.AllKillHuDunMonster, value);
                    break;
            }
        }

        #endregion

        #region 参加模式

        public void AddJoinGameTimes(GAMEPLAYMODE mode, string value)
        {
            // Each travel mode adds to its own Join*Travel target and also to JoinAnyTravel. One
            // TRAVEL join with "1" therefore raises JoinNormalTravel and JoinAnyTravel by "1"
            // each. DARK and JINXEVENT feed only their own target, other modes feed nothing, and
            // joins use only the plain path.
            switch (mode)
            {
                case GAMEPLAYMODE.DARK:
                    AddRenWuJinDu(RenWuTargetType.JoinDark, value);
                    break;
                case GAMEPLAYMODE.TRAVEL:
                    AddRenWuJinDu(RenWuTargetType.JoinNormalTravel, value);
                    AddRenWuJinDu(RenWuTargetType.JoinAnyTravel, value);
                    break;
                case GAMEPLAYMODE.JINXEVENT:
                    AddRenWuJinDu(RenWuTargetType.JoinEvent, value);
                    break;
                case GAMEPLAYMODE.EASYTTRAVEL:
                    AddRenWuJinDu(RenWuTargetType.JoinEasyTravel, value);
                    AddRenWuJinDu(RenWuTargetType.JoinAnyTravel, value);
                    break;
                case GAMEPLAYMODE.HELLTTRAVEL:
                    AddRenWuJinDu(RenWuTargetType.JoinHardTravel, value);
                    AddRenWuJinDu(RenWuTargetType.JoinAnyTravel, value);
                    break;
            }
        }

        #endregion

        #region 资产相关

        /// <summary>
        /// Coin and diamond gains and costs each feed their own LeiJi target through the plain path
        /// only.
        /// </summary>
        public void AddGetCoinCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiGetCoin, value);
        }

        public void AddCostCoinCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiCostCoin, value);
        }

        public void AddGetDiamondCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiGetDiamond, value);
        }

        public void AddCostDiamondCount(string value)
        {
            AddRenWuJinDu(RenWuTargetType.LeiJiCostDiamond, value);
        }

        #endregion

        #region 试用服装

        public void AddTryEquipmentTimes(string value)
        {
            // Trying equipment counts through the plain path only.
            AddRenWuJinDu(RenWuTargetType.TryEquipment, value);
        }

        #endregion

        #region 开启盲盒

        public void AddLeiJiOpenSuperBox(BlindBoxLevel BoxLevel, string value)
        {
            // Box levels S, A, B and C map to their Open*Box targets; any other BlindBoxLevel
            // value is ignored. Only the plain path is fed.
            switch (BoxLevel)
            {
                case BlindBoxLevel.S:
                    AddRenWuJinDu(RenWuTargetType.OpenSBox, value);
                    break;
                case BlindBoxLevel.A:
                    AddRenWuJinDu(RenWuTargetType.OpenABox, value);
                    break;
                case BlindBoxLevel.B:
                    AddRenWuJinDu(RenWuTargetType.OpenBBox, value);
                    break;
                case BlindBoxLevel.C:
                    AddRenWuJinDu(RenWuTargetType.OpenCBox, value);
                    break;
            }
        }

        #endregion

        #region 登陆

        /// <summary>
        /// Login days are added to the Login total through the plain path.
        /// </summary>
        public void AddLogInDays(string value)
        {
            AddRenWuJinDu(RenWuTargetType.Login, value);
        }
        /// <summary>
        /// Despite the Add prefix, this calls RefreshMaxRenWuJinDu, so LoginGame is refreshed as a
        /// maximum instead of summed, and only through the plain path.
        /// </summary>
        public void AddLogInGame(string value)
        {
            RefreshMaxRenWuJinDu(RenWuTargetType.LoginGame, value);
        }

        #endregion

        #region 黑洞使用

        /// <summary>
        /// HeiDongChongCi counts through the plain path only.
        /// </summary>
        public void AddHeiDongChongCi(string value)
        {
            AddRenWuJinDu(RenWuTargetType.HeiDongChongCi, value);
        }

        #endregion
        #endregion
        #endregion


        #region 服务管理

        /// <summary>
        /// Registered task services, kept in registration order. Each dispatch method loops over
        /// them by index, so a service added twice is notified twice per update.
        /// </summary>
        private List<IRenWuService> renWuService = new List<IRenWuService>();

        /// <summary>
        /// Looked up from the shared factory on each access rather than stored, so every ChengJiu
        /// call goes to whatever service the factory returns at that moment.
        /// </summary>
        private ChengJiuDataService CurChengJiuDataService
        {
            get
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetCurChengJiuService();
            }
        }
        /// <summary>
        /// Appends without a duplicate check. The new service receives only updates dispatched
        /// after this call.
        /// </summary>
        public void AddRenWuService(IRenWuService _addIRenWuService)
        {
            renWuService.Add(_addIRenWuService);
        }

        /// <summary>
        /// Services are notified before ChengJiu. ChengJiu receives the count even when no service
        /// is registered.
        /// </summary>
        public void AddRenWuJinDu(RenWuTargetType targetType, string addCount)
        {
            for (int i = 0; i < renWuService.Count; i++)
            {
                renWuService[i].AddRenWuJinDu(targetType, addCount);
            }

            AddChengJiuLeiJiCount(targetType, addCount);
        }

        /// <summary>
        /// Same order as AddRenWuJinDu, but calls the services' max-refresh method and ChengJiu's
        /// RefreshMaxValue, passing the value unchanged.
        /// </summary>
        public void RefreshMaxRenWuJinDu(RenWuTargetType targetType, string maxCount)
        {
            for (int i = 0; i < renWuService.Count; i++)
            {
                renWuService[i].RefreshMaxRenWuJinDu(targetType, maxCount);
            }

            RefreshChengJiuMaxValue(targetType, maxCount);
        }

        /// <summary>
        /// Despite its name, the second parameter carries an amount to add, and it goes only to the
        /// services' AddRenWuJinDuARound. ChengJiu is not told, so with no services registered the
        /// call has no effect.
        /// </summary>
        public void AddLeiJiARoundRenWuJinDu(RenWuTargetType targetType, string maxCount)
        {
            for (int i = 0; i < renWuService.Count; i++)
            {
                renWuService[i].AddRenWuJinDuARound(targetType, maxCount);
            }
        }

        /// <summary>
        /// Like the ARound add, this reaches only registered services and never ChengJiu.
        /// </summary>
        public void RefreshMaxValueARoundRenWuJinDu(RenWuTargetType targetType, string maxCount)
        {
            for (int i = 0; i < renWuService.Count; i++)
            {
                renWuService[i].RefreshMaxRenWuJinDuARound(targetType, maxCount);
            }
        }

        /// <summary>
        /// Reads straight from the ChengJiu service; the services in renWuService play no part in
        /// either query here.
        /// </summary>
        public string GetAllChengJiuCount(RenWuTargetType targetType)
        {
            return CurChengJiuDataService.GetAllChengJiuCount(targetType);
        }
        

        
        public bool GetisCompleteOrOwern(RenWuTargetType targetType , string DataPargrm)
        {
            return CurChengJiuDataService.GetisCompleteOrOwern( targetType, DataPargrm);
        }
        

        /// <summary>
        /// Every plain-path addition ends here, so ChengJiu's totals grow by each count passed to
        /// AddRenWuJinDu.
        /// </summary>
        private void AddChengJiuLeiJiCount(RenWuTargetType targetType, string addCount)
        {
            CurChengJiuDataService.AddLeiJiCount(targetType, addCount);
        }

        /// <summary>
        /// Every plain-path max refresh ends here with the value unchanged.
        /// </summary>
        private void RefreshChengJiuMaxValue(RenWuTargetType targetType, string MaxCount)
        {
            CurChengJiuDataService.RefreshMaxValue(targetType, MaxCount);
        }

        #endregion
}
