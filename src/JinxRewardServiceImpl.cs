/*
 * Grants in-game rewards named by string ids, turns already-owned items into substitute rewards,
 * and picks rewards from chest tables. Callers such as CollectRewardByEventRank and
 * CollectRewardByTask build JinxReward objects and pass them to CollectRewardPure. That method
 * turns the integer count into the string form that the string overloads accept. It then
 * dispatches on the id's prefix or exact value to one of many data services obtained from
 * JinxServiceFactory. Finally it posts refresh notifications and can upload user data.
 * GetRealReward is a separate step that rewrites a reward before it is granted, and the chest
 * methods share a per-chest counter stored in SunnyPlayerPrefs, so each chest lookup advances that
 * counter.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

/// <summary>
/// Defines no Unity lifecycle methods. The component exists so that SharedJinxRewardService can
/// attach it to a GameObject that persists across scenes.
/// </summary>
public class JinxRewardServiceImpl : MonoBehaviour, JinxRewardService {
    /// <summary>
    /// Set lazily by SharedJinxRewardService. Unity's overloaded bool test also treats a destroyed
    /// component as missing, so a destroyed instance is replaced by a new one on the next access.
    /// </summary>
    private static JinxRewardServiceImpl _sharedInstance;

    /// <summary>
    /// Holds the GameObject that carries the shared component. It is kept static alongside the
    /// instance and is created only when no live instance exists.
    /// </summary>
    private static GameObject JinxRewardServiceObject;

    /// <summary>
    /// The chest id is appended to this prefix to form one SunnyPlayerPrefs key per chest, so each
    /// chest keeps its own group counter.
    /// </summary>
    private string CHEST_GROUP_INDEX_KEY
    {
        get { return GMKeys.KC_; }
    }

    /// <summary>
    /// Lazy accessor. The first call, or any call after the component is destroyed, creates a new
    /// GameObject, adds this component and marks the object DontDestroyOnLoad, so later scene loads
    /// keep the same instance.
    /// </summary>
    public static JinxRewardService SharedJinxRewardService {
        get {
            if (!_sharedInstance) {
                JinxRewardServiceObject = new GameObject("Default JinxRewardService");
                _sharedInstance = JinxRewardServiceObject.AddComponent<JinxRewardServiceImpl>();

                // Without this the holder object would be destroyed by the next scene load, and
                // the following access would build a fresh instance.
                DontDestroyOnLoad(JinxRewardServiceObject);
            }

            return _sharedInstance;
        }
    }

    /// <summary>
    /// This property and the service properties below it query the factory on every access rather
    /// than caching the result, so each call uses whatever service the factory returns at that
    /// moment.
    /// </summary>
    private UserIconDataManager userIconDataService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService(); }
    }

    private JinxUserInfoService userInfoService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }
    
    private HuoBiDataService HuoBiDataService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); }
    }

    private NurseShopDataService nurseShopDataService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService(); }
    }

    private RoleService roleService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); }
    }

    private BlindBoxServiceImpl blindBoxService {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService(); }
    }
    
    /// <summary>
    /// Grants every reward in an event ranking list and reports the totals gained per currency. A
    /// null list does nothing, including reporting nothing.
    /// </summary>
    public void CollectRewardByEventRank(List<JinxReward> RankRewardList)
    {
        if (RankRewardList != null)
        {
            // Balances are read before any grant so that the differences taken after the loop give
            // the amount gained. For example, 1000 coins before and 1500 after reports 500,
            // whatever mix of items produced them.
            int OldCoinCount = HuoBiDataService.GetCoinCount();
            int OldDiamondCount = HuoBiDataService.GetDiamondCount();
            // The YuRen balance comes back in its stored string form and is turned into an int
            // here, so that the later subtraction works on numbers.
            int OldYurenCoinCount = FaLaoHuHang.JieFaLaoZheng(SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount());

            foreach (var ReargListItem in RankRewardList)
            {
                // Only type and count are copied, so the grant works on a fresh object and the
                // ranking list entries are not handed to CollectRewardPure.
                JinxReward Item = new JinxReward()
                {
                    rewardType = ReargListItem.rewardType,
                    rewardCount = ReargListItem.rewardCount
                };

                // Passing true for SaveDataNow means each entry in the list triggers its own
                // SaveUserData call and its own pair of refresh notifications.
                CollectRewardPure(Item, true, "JinxRewardServiceImpl", "CollectRewardByEventRank");

                // Tool statistics accept either case of the first letter. The grant itself,
                // however, routes only a lowercase t to the tool service.
                if (ReargListItem.rewardType.StartsWith("t") || ReargListItem.rewardType.StartsWith("T"))
                {
                    FlurryStatisticsGame.Tool_Get_Way_EVENTRank(ReargListItem.rewardType, ReargListItem.rewardCount);
                }

                if (ReargListItem.rewardType.StartsWith("w") || ReargListItem.rewardType.StartsWith("W"))
                {
                    // The weapon number is everything after the first character: for example "w12"
                    // reports 12. A non-numeric tail makes int.Parse throw before the remaining
                    // entries are reported.
                    FlurryStatisticsGame.Get_Weapon_Success_Detail(int.Parse(ReargListItem.rewardType.Substring(1,ReargListItem.rewardType.Length-1)),"event_rank");
                }
            }
            
            // Reported once after the loop, so a list holding two coin entries of 100 and 200
            // produces one coin report of 300.
            FlurryStatisticsGame.Coin_Get_Way_EVENTRank(HuoBiDataService.GetCoinCount()-OldCoinCount);
            FlurryStatisticsGame.Diamond_Get_Way_EVENTRank(HuoBiDataService.GetDiamondCount()-OldDiamondCount);
            FlurryStatisticsGame.YRCoin_Get_Way_EVENTRank(FaLaoHuHang.JieFaLaoZheng(SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount()) - OldYurenCoinCount);
        }
    }

    /// <summary>
    /// Grants only the first reward of the task. The task must therefore have at least one reward,
    /// or the indexing throws before anything is granted.
    /// </summary>
    public void CollectRewardByTask(JinxTask jinxTask)
    {
        var reward = new JinxReward() {
            rewardType = jinxTask.rewards[0].rewardType,
            rewardCount = jinxTask.rewards[0].rewardCount
        };        

        CollectRewardPure(reward, true, "JinxRewardServiceImpl", "CollectRewardByTask");
        // Statistics are sent after the grant, using the task's own first reward rather than the
        // copy.
        CollectRewardByTaskUpdateFlurry(jinxTask.rewards[0].rewardType, jinxTask.rewards[0].rewardCount);
     
        // The progress KPI is raised by one, and the task is then marked as collected so the same
        // task reward is flagged as taken.
        TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_EVENT_PROGRSS_REWARD, 1);
        TaskService.SharedTaskService.SetTaskIsGetReward(jinxTask.id, true);
    }

    /// <summary>
    /// Reports task rewards to statistics for four categories only: coins q000, diamonds q001,
    /// tools with a t or T prefix, and yurenbi. Any other id reports nothing. An empty id throws at
    /// Substring once it fails the two exact matches.
    /// </summary>
    private void CollectRewardByTaskUpdateFlurry(string CollectrewardId,int CollectrewardCount)
    {
        if (CollectrewardId== "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_EventProgressReward(CollectrewardCount);
        }else if (CollectrewardId == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_EventProgressReward(CollectrewardCount);
        }else if (CollectrewardId.Substring(0,1).Equals("t") || CollectrewardId.Substring(0, 1).Equals("T"))
        {         
            FlurryStatisticsGame.Tool_Get_Way_EventProgressReward(CollectrewardId, CollectrewardCount);
        }
        else if (CollectrewardId == "yurenbi")
        {
            FlurryStatisticsGame.YRCoin_Get_Way_EventProgressReward(CollectrewardCount);
        }
    }

    /// <summary>
    /// Turns the integer count into the string form that JiaFaLao produces, which the string
    /// overloads take as haoDuo and turn back with JieFaLaoZheng where an int is needed.
    /// </summary>
    public void CollectRewardPure(JinxReward reward, bool SaveDataNow, string ClassName, string FunName) {
        CollectRewardPure(reward.rewardType, FaLaoHuHang.JiaFaLao(reward.rewardCount), SaveDataNow, ClassName, FunName);
    }

    /// <summary>
    /// Convenience overload that always saves data immediately after the grant.
    /// </summary>
    public void CollectRewardPure(string CollectrewardId, string haoDuo, string className, string funName) {
        CollectRewardPure(CollectrewardId, haoDuo, true, className, funName);
    }

    /// <summary>
    /// Main grant dispatcher. Branches are tested top to bottom, so order matters: single-letter
    /// prefix tests (t, q, e, E, h, w, W, a, k) run before the exact ids and the event managers.
    /// Any id starting with one of those letters is taken by its prefix branch even if an event
    /// manager would claim it. An empty id throws at the first Substring.
    /// </summary>
    public void CollectRewardPure(string CollectrewardId, string haoDuo, bool SaveDataNow, string className= "JinxUiGuiButton", string funName= "CollectRewardPure") {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // A missing user id, or the value "-1", stops the grant with only an error log. No
        // notification or save follows. Several branches below mix the user id into the strings
        // they pass on.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId)) {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Only a lowercase t reaches the tool service here. The count is passed as an int and the
        // character data is saved immediately.
        if (CollectrewardId.Substring(0, 1).Equals("t") ) {
            JinxServiceFactory.SharedJinxServiceFactory().GetToolService().AddPregameToolCountWithToolId(CollectrewardId, FaLaoHuHang.JieFaLaoZheng(haoDuo), true);
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("q")) {
            if (CollectrewardId == "q000") {
                // Coins receive the count still in its string form. Diamonds are handled the same
                // way in the next branch, while the mail currencies below receive an int.
                this.HuoBiDataService.JiaJinB(haoDuo,className,funName,false,true);
            }
            else if (CollectrewardId == "q001") {
                this.HuoBiDataService.JiaZuanB1Zheng(haoDuo, className, funName, true, false, true);
            }
            else if (CollectrewardId == "q003") {
            }
            else if (CollectrewardId == "q004") {
                // The service receives a string built from the count followed by the user id. For
                // a count of 5 and user id 42 the string "542" goes to BoJiBan before it reaches
                // the manager.
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var qiaoyeCdKey = (QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", intCount, userId)));
                JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddQiaoYeBiC(qiaoyeCdKey, className, funName, true);
            }
            else if (CollectrewardId == "q100") {
                userInfoService.AddStrengthCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), true);
            }else if (CollectrewardId == "qm000")
            {
                this.HuoBiDataService.AddMailCoinCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), className, funName,true);
            }
            else if (CollectrewardId == "qm001")
            {
                this.HuoBiDataService.AddMailDiamondCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), className, funName, true);
            }
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("e") || CollectrewardId.Substring(0, 1).Equals("E")
                                                                || CollectrewardId.Substring(0, 1).Equals("h")) {
            // Part ids may carry a "_SuiPian" suffix meaning fragments. The suffix is removed to
            // find the part data, so "e12_SuiPian" looks up part "e12". Uppercase H is not among
            // the accepted prefixes here.
            bool flag2 = CollectrewardId.EndsWith("_SuiPian");
            string partId = flag2 ? CollectrewardId.Replace("_SuiPian", "") : CollectrewardId;
            IPartData partDataByPartId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(partId);
            // Nothing at all is granted, fragments included, once IsOwn decodes to the part's
            // UniqueId followed by "_8888". The same value is written when a whole part is granted
            // below.
            if (!FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsOwn).Equals(partDataByPartId.UniqueId + "_8888")) {
                if (flag2) {
                    // Fragments are added without the SaveCharactersData call that the whole-part
                    // path makes; they rely on SaveDataNow and the services themselves.
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().AddOwnShanZhiPartSuiPianCount(partDataByPartId, haoDuo);
                } else {
                    // When IsTry decodes to UniqueId plus "_7777", SetYiFuBuJToYouYiKu is called
                    // first with the encoded value 3333. This happens before the ownership value
                    // is written.
                    if (FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsTry).Equals(partDataByPartId.UniqueId + "_7777")) {
                        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(3333), partDataByPartId.UniqueId, 0);
                    }
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao(partDataByPartId.UniqueId + "_8888"), partDataByPartId.UniqueId, 0, true);

                    roleService.SaveCharactersData(true);
                }
            }
        }
        else if (CollectrewardId.Substring(0, 1).Equals("w") || CollectrewardId.Substring(0, 1).Equals("W")) {
            // Weapons can be granted only one at a time. A count above 1 shows the ShowYouCHEATme
            // screen and returns before any notification or save.
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }
            // The weapon number is the text after the first letter, so "W7" looks up 7.
            // Non-numeric text makes int.Parse throw.
            ZuoLuoData zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(CollectrewardId.Substring(1, CollectrewardId.Length - 1)));
            if (!FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888")) {
                // The same two-step order as parts applies: a trial value ending in "_7777" is
                // overwritten with an encoded 0 before the weapon's ownership value, UniqueId plus
                // "_8888", is stored and the weapon is flagged new.
                if (FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsTry).Equals(zuoLuoData.UniqueId + "_7777")) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetMaoTaiShi(zuoLuoData.UniqueIdInt, FaLaoHuHang.JiaFaLao(0));
                }
                JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetWpYou(zuoLuoData.UniqueIdInt, FaLaoHuHang.JiaFaLao(zuoLuoData.UniqueId + "_8888"), true);

                JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetZuoLuoIsNew(zuoLuoData.UniqueIdInt, true, true);
                roleService.SaveCharactersData(true);
            }
        }
        else if (CollectrewardId.Substring(0, 1).Equals("a")) {
            // Icons follow the same one-at-a-time rule as weapons: a count above 1 aborts the
            // whole grant.
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }

            // An icon the player already owns is silently skipped, so a duplicate adds nothing
            // unless GetRealReward converted it earlier.
            if (!userIconDataService.GetUserIconIsOwn(CollectrewardId)) {
                userIconDataService.SetUserIconIsOwn(CollectrewardId, true, true);
                userIconDataService.SetUserIconisNew(CollectrewardId, true, true);
                roleService.SaveCharactersData(true);
            }
        }
        else if (CollectrewardId == "NotAdCoin") {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().AddGuangGaoBiCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("k")) {
            LuFeiData luFeiData2 = roleService.GetLuFeiData(CollectrewardId);
            // A k reward already recorded by CheckIsGet is skipped, so the grant is idempotent for
            // these ids.
            if (!roleService.CheckIsGet(luFeiData2)) {
                roleService.RecordGetLuFei(CollectrewardId);
                roleService.SaveCharactersData(true);
            }
        } else if (CollectrewardId == "NC001") {
            nurseShopDataService.AddNurseChestCount(haoDuo);
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "NC002") {
            nurseShopDataService.AddNurseSaleChestCount(haoDuo);
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "goldticks") {
            // Read, add and write back: with 3 tickets held and a count of 2, the stored value
            // becomes 5.
            userInfoService.SetEventGoldTicksCount(userInfoService.GetEventGoldTicksCount() + FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "freepower") {
            // This flag and the four below are set to true regardless of the count, so granting
            // them twice has the same effect as once.
            roleService.GetDefaultCharacter().isInfinitePowerForTest = true;
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "noadsfreecoin") {
            roleService.GetDefaultCharacter().IsINNoADsInFreecoinForTest = true;
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "freecointriplecard") {
            roleService.GetDefaultCharacter().IsINTripleInFreecoinForTest = true;
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "noadsrebirth") {
            roleService.GetDefaultCharacter().IsINNoADsRebirthForTest = true;
            roleService.SaveCharactersData(true);
        } else if (CollectrewardId == "noadsGameOver") {
            roleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD = true;
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId == "checknameticks")
        {
            // Both this card and GenderCard set a change flag back to false rather than adding a
            // count.
            userInfoService.SetNickNameIsChange(false);
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId == "GenderCard")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsChangeGender(false);
            roleService.SaveCharactersData(true);
        }
        else if (CollectrewardId == "yurenbi")
        {          
            // The YuRen shop receives the count still in its string form, with the flush argument
            // true.
            SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount(haoDuo,className,funName,true);
            roleService.SaveCharactersData(true);       
        }
        else if (CollectrewardId== "CardHuanHua")
        {
            HuoBiDataService.AddHuanHuaCardCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(true);
        }else if (CollectrewardId == "gailv")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addLanMaWeiGaiLv(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(true);
        }else if (CollectrewardId.StartsWith("nurse"))
        {            
            // The four nurse ids map to separate counters. Any other id starting with "nurse" adds
            // nothing but still saves.
            if (CollectrewardId == "nurse1")
            {
                nurseShopDataService.AddNurseLanYaoCount(haoDuo);
            }else if (CollectrewardId == "nurse2")
            {
                nurseShopDataService.AddNurseHongYaoCount(haoDuo);
            }else if (CollectrewardId == "nurse3")
            {
                nurseShopDataService.AddNurseJinYaoCount(haoDuo);
            }else if (CollectrewardId == "nurse4")
            {
                nurseShopDataService.AddNurseLanHongYaoCount(haoDuo);
            }
            roleService.SaveCharactersData(true);
        }else if (CollectrewardId == "SpecialLevelModel")
        {
            roleService.GetDefaultCharacter().IsSpecialLevelModel = true;           
            roleService.SaveCharactersData(true);
            // The notification is posted after the save, so listeners see the flag already stored.
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SPECIALMODE_GAMEBTN);
        }else if (CollectrewardId == "MonthCard")
        {
            // This branch and rebirthtool do not call SaveCharactersData; persistence then depends
            // on the services themselves and on SaveDataNow.
            userInfoService.SetMonthlyCardFunctionActive(true);
        }else if (CollectrewardId== "rebirthtool")
        {
            userInfoService.AddRebirthItemCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
        }else if (CollectrewardId == "GameCoin")
        {
            // The count and the user id are concatenated before encoding: a count of 5 for user 42
            // gives JiaFaLao("542"). GoldFish and the BlindBox ids build the same string.
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
            blindBoxService.ZhengHeBiMaoTai(key, className, funName, false);
        }
        else if (CollectrewardId == "GoldFish")
        {
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
            blindBoxService.ZengYuBiMaoTai(key, className, funName, false);
        }
        else if (CollectrewardId.StartsWith("BlindBox"))
        {
            // The last character picks the box level: 1 gives S, 2 gives A, 3 gives B and 4 gives
            // C. Any other ending grants nothing. Only the last character counts, so "BlindBox11"
            // also means level S.
            if (CollectrewardId.EndsWith("1"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.S.ToString()), key, className, funName, false);
            }else if (CollectrewardId.EndsWith("2"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.A.ToString()), key, className, funName, false);
            }else if (CollectrewardId.EndsWith("3"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.B.ToString()), key, className, funName, false);
            }
            else if (CollectrewardId.EndsWith("4"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.C.ToString()), key, className, funName, false);
            }
        }else if (CollectrewardId.StartsWith("FD"))
        {
            // The value stored for an FD item is always GanSiNiGeSB.Encryp(9999), whatever the
            // count.
            string myValue = GanSiNiGeSB.Encryp(9999);
            roleService.SetLuFeiDetailIsOwn(CollectrewardId, myValue, "",true);
            roleService.Save_DressUpIsNew(CollectrewardId, true, true);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().AddHuoDongReward(CollectrewardId, haoDuo,className,funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().AddHuoDongReward(CollectrewardId, haoDuo,className,funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (CollectrewardId.StartsWith("ShanZhiFenChen"))
        {
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            // Built like the q004 key: the count and the user id pass through BoJiBan, not
            // JiaFaLao.
            var key = (QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", intCount, userId)));
            JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager().AddShanZhiFenChenCount(key, className, funName, false);
        }else if (CollectrewardId.StartsWith("Pose"))
        {
            // Passes true for both flush flags; NewCollectRewardPure passes false and the caller's
            // flag instead.
            CollectPoseReward(CollectrewardId, haoDuo, userId, true, true);
        }else if (CollectrewardId.StartsWith("DaoGuang_"))
        {
            // The two strings join the id and the user id in opposite orders before encoding, the
            // same pattern CollectPoseReward uses for whole poses.
            var userIdEncry = FaLaoHuHang.JiaFaLao(userId + CollectrewardId);
            var CollectrewardIdEncry = FaLaoHuHang.JiaFaLao(CollectrewardId + userId);
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetIsOwnDaoGuang(userIdEncry, CollectrewardIdEncry);
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetIsNewDaoGuang(CollectrewardId, true);
        }else if(CollectrewardId.Equals("YueKa_XMoZu") || CollectrewardId.Equals("JiKa_ZMoZu"))
        {
            // The key depends only on the manager's configured value and the card id, not on the
            // count or the user id.
            var key = QiaoGeNiuBi.BoJiBan(JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao() + CollectrewardId);
            JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().SetYueKaYiGouMai(key);
        }else if (CollectrewardId.StartsWith("CJHeiDong"))
        {            
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            // The user id comes before the count here, the reverse of the GameCoin branch: user 42
            // with a count of 5 gives JiaFaLao("425").
            var textEncry = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", userId, intCount));
            var CollectrewardIdEncry = FaLaoHuHang.JiaFaLao(CollectrewardId);
            JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager()
                .AddHeiDongHuoBi(CollectrewardIdEncry, textEncry, className, funName,true);
        }else if (CollectrewardId.StartsWith("LC_"))
        {
            // Leaderboard cards follow the weapon rules: only one per grant, and an already-owned
            // card (IsOwn equal to UniqueId plus "_8888") is skipped.
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }
            LeaderboardCardData leaderboardCardData = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(CollectrewardId);
            if (!FaLaoHuHang.JieFaLaoZi(leaderboardCardData.IsOwn).Equals(leaderboardCardData.UniqueId + "_8888"))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().SetLeaderboardCardIsOwn(leaderboardCardData, FaLaoHuHang.JiaFaLao(leaderboardCardData.UniqueId + "_8888"), false);
                JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().SetIsNewCard(leaderboardCardData,true,true);
            }
        }

        // Posted after every completed grant, including ids that matched no branch, so the home
        // and event footer views always refresh.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
        // Uploads user data only when asked. Callers granting many rewards in a row pass true on
        // each call unless they choose otherwise.
        if (SaveDataNow) {
            JinxHttpClien.SharedJinxHttpClien().SaveUserData();
        }
    }

    /// <summary>
    /// Returns the reward list of the chest's current group. The group name comes from the chest's
    /// group list at the index chosen by GetChestProbabilityGroupIndexEx.
    /// </summary>
    public IList<JinxReward> GetChestProbability(string chestId) {
        // That call also advances the stored counter, so every call here moves the chest's group
        // sequence, even one made only to display the list.
        int num = GetChestProbabilityGroupIndexEx(chestId);
        string key = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetChestProbability()[chestId][num];
        IList<JinxReward> list = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetChestProbabilityGroups()[key];

        // While function s001 is closed, the same group name is looked up in the table without
        // equipment instead.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s001")) {
            list = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetChestProbabilityGroupsNotIncludeEquipment()[key];
        }

        return list;
    }

    /// <summary>
    /// Draws one entry from the chest's current group at a random index and passes it through
    /// CheckUnlockPrize.
    /// </summary>
    public JinxReward OpenTheChest(string chestId) {
        IList<JinxReward> _chestProbability = GetChestProbability(chestId);
        var index = RandomEx.ForLoopNext(0, _chestProbability.Count);
        // The second character of the chest id decides the source: an id whose second character is
        // "1" is not from the market; any other value counts as market. The id needs at least two
        // characters.
        bool isFromMarket = chestId.Substring(1, 1) != "1";       
        JinxReward jinxReward3 =  _chestProbability[index];
        return CheckUnlockPrize(jinxReward3, isFromMarket,chestId);
    }
    
    private JinxReward GetBlindBoxFirstSBOX(IList<JinxReward> _chestProbability) {
        int index = UnityEngine.Random.Range(0, _chestProbability.Count);
        while (!_chestProbability[index].rewardType.StartsWith("e") &&
               !_chestProbability[index].rewardType.StartsWith("W")) {
            index = UnityEngine.Random.Range(0, _chestProbability.Count);
        }

        return _chestProbability[index];
    }

    /// <summary>
    /// Returns a copy of the drawn reward, so the shared chest table entry is never modified.
    /// </summary>
    private JinxReward CheckUnlockPrize(JinxReward _JinxReward, bool isFromMarket, string chestId) {
        var autoCollect = JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s001");
        var equipUnlock = JinxServiceFactory.SharedJinxServiceFactory().GetFunctionOpenService().GetFunctionIsOpen("s004");

        JinxReward reward = new JinxReward(_JinxReward);
        // Weapon draws are only reported to statistics under the chest id; the reward itself is
        // unchanged.
        if (_JinxReward.rewardType.Substring(0, 1) == "w") {
            FlurryStatisticsGame.Get_Weapon_Success_Detail(int.Parse(_JinxReward.rewardType.Substring(1)),chestId);
        } else if (_JinxReward.rewardType == "t003" && !equipUnlock) {
            if (isFromMarket) {
                reward.rewardType = "q000";
                reward.rewardCount = 800;
            } else {
                reward.rewardType = "q000";
                reward.rewardCount = 100;
            }
        }

        return reward;
    }


    private int GetChestProbabilityGroupIndex(string chestId) {
        string key = CHEST_GROUP_INDEX_KEY + chestId;
        int index = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key)) {
            index = PreviewLabs.SunnyPlayerPrefs.GetInt(key);
        } else {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, index, false);
        }

        var chestGroupCount = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetChestProbability()[chestId].Count;
        if (index >= chestGroupCount) {
            index = 1;
        }

        var nextIndex = index + 1;

        if (nextIndex >= chestGroupCount) {
            nextIndex = 1;
        }
        PreviewLabs.SunnyPlayerPrefs.SetInt(key, nextIndex, false);
        
        return index;
    }

    /// <summary>
    /// Returns the group index to use for a chest and stores the next counter value. The ghost and
    /// snowman chests ignore the counter: they use group 0 until icon a534 or a539 is owned, and
    /// group 1 afterwards.
    /// </summary>
    private int GetChestProbabilityGroupIndexEx(string chestId) {
        // 幽灵礼包，第一次开出来必为勾魂收割
        if (chestId.StartsWith("GhostChest")) {
            if (userIconDataService.GetUserIconIsOwn("a534")) {
                return 1;
            }

            return 0;
        }
        // 雪人礼包
        if (chestId.StartsWith("XueRenChest")) {
            if (userIconDataService.GetUserIconIsOwn("a539")) {
                return 1;
            }

            return 0;
        }
        // Other chests keep a persistent counter per chest id. It starts at 0 and is written at
        // once if missing.
        string key = CHEST_GROUP_INDEX_KEY + chestId;
        int index = 0;
        if (PreviewLabs.SunnyPlayerPrefs.HasKey(key)) {
            index = PreviewLabs.SunnyPlayerPrefs.GetInt(key);
        } else {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, index, false);
        }

        var chestGroupCount = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetChestProbability()[chestId].Count;

        // Once the counter has gone past the first round, a multiple of the group count is bumped
        // by one so group 0 is skipped, and the stored value then jumps by two. With 3 groups the
        // results run 0, 1, 2, then 1 (storing 5), 2 (storing 6), 1 (storing 8) and so on,
        // alternating between groups 1 and 2.
        if (index >= chestGroupCount && index % chestGroupCount == 0) {
            index++;
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, index + 1, false);
        } else {
            PreviewLabs.SunnyPlayerPrefs.SetInt(key, index + 1, false);
        }

        // return the next chest set number
        return index % chestGroupCount;
    }

    /// <summary>
    /// Returns the display name, sprite name and model path for a reward type. When the goods
    /// config has no entry, the coin defaults are kept and the missing type is logged.
    /// </summary>
    public string[] GetRewardInfo(string RewardInforewardType) {
        GoodsInfo goods = GetGoodsInfo(RewardInforewardType);
        string[] strArray = new string[] {
            "q000",
            "Player_Icon_Coins_Big",
            "UiMod_Coin"
        };
        if (goods != null) {
            strArray[0] = goods.localizedName;
            strArray[1] = goods.spriteName;
            strArray[2] = goods.modelResourcePath;
        } else {
            Debug.LogFormat(" goods is null , == rewardType == {0}", RewardInforewardType);
        }

        return strArray;
    }

    /// <summary>
    /// Pure pass-through to the goods config singleton.
    /// </summary>
    public GoodsInfo GetGoodsInfo(string goodsId) {
        return SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(goodsId);
    }

    /// <summary>
    /// The key under which the last error model name is kept in SunnyPlayerPrefs.
    /// </summary>
    private string ERROR_MODEL_NAME_KEY {
        get { return GMKeys.K_ERMO_NAME; }
    }

    /// <summary>
    /// Stores the name and chest id joined by a comma: "boat" with no chest id is stored as
    /// "boat,-1".
    /// </summary>
    public void RecordErrorModelName(string errorModelName,string chestId="-1") {
        PreviewLabs.SunnyPlayerPrefs.SetString(ERROR_MODEL_NAME_KEY, errorModelName+","+chestId, true);
    }

    /// <summary>
    /// The first read seeds the value "error" and returns it. Later reads return whatever
    /// RecordErrorModelName stored.
    /// </summary>
    public string GetRecordErrorModelName() {
        if (!PreviewLabs.SunnyPlayerPrefs.HasKey(ERROR_MODEL_NAME_KEY)) {
            PreviewLabs.SunnyPlayerPrefs.SetString(ERROR_MODEL_NAME_KEY, "error", true);
        }

        return PreviewLabs.SunnyPlayerPrefs.GetString(ERROR_MODEL_NAME_KEY);
    }

    /// <summary>
    /// Copies the type and count into a new JinxReward and converts it as a non-blind-box reward.
    /// </summary>
    public JinxReward GetRealRewardFromReward(Reward _Reward, bool NeedChange = true) {
        JinxReward jinxReward = new JinxReward();
        jinxReward.rewardType = _Reward.rewardType;
        jinxReward.rewardCount = _Reward.rewardCount;
        return this.GetRealReward(jinxReward, NeedChange, false);
    }

    /// <summary>
    /// Rewrites a reward before it is granted. The first letter or prefix chooses the rule. When
    /// the item is already owned and NeedChange is true, the reward becomes a currency, dust or
    /// fish reward scaled by the count. Fragment rewards can complete a whole item, and that path
    /// deletes the stored fragments as a side effect. An empty type throws at the first Substring.
    /// </summary>
    public JinxReward GetRealReward(JinxReward _JinxReward, bool NeedChange = true, bool RewardFromManghe = false) {
        // The result starts empty. The k branch and the final fallback replace it with the very
        // instance that was passed in, not a copy.
        JinxReward jinxReward = new JinxReward();
        // 船舶
        if (_JinxReward.rewardType.Substring(0, 1).Equals("e") ||
            _JinxReward.rewardType.Substring(0, 1).Equals("E") ||
            _JinxReward.rewardType.Substring(0, 1).Equals("h") ||
            _JinxReward.rewardType.Substring(0, 1).Equals("H")
        ) {
            // 普通船舶 h 英雄船舶
            if (!_JinxReward.rewardType.Substring(1, 1).Equals("T") &&
                !_JinxReward.rewardType.Substring(1, 1).Equals("t")) {
                // Parts and their fragments are looked up by the lowercased id without "_SuiPian",
                // unlike CollectRewardPure, which does not lowercase.
                bool flag2 = _JinxReward.rewardType.EndsWith("_SuiPian");
                string partId = flag2
                    ? _JinxReward.rewardType.Replace("_SuiPian", "").ToLower()
                    : _JinxReward.rewardType.ToLower();
                IPartData partDataByPartId =
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                        .GetPartDataByPartId(partId);
                // The conversion applies only when the part is owned and NeedChange is true. An
                // owned part with NeedChange false falls into the fragment-merge branch below.
                if (FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsOwn)
                        .Equals(partDataByPartId.UniqueId + "_8888") && NeedChange)
                {
                    switch (partDataByPartId.PartType)
                    {
                        // FaXing parts other than ShanZhiId 16 and 3 become fish or coins. Every
                        // other part type, including FaXing 16 and 3, takes the default
                        // ShanZhiFenChen path.
                        case ZBPartType.FaXing when partDataByPartId.ShanZhiId != 16 && partDataByPartId.ShanZhiId != 3:
                        {
                            if (RewardFromManghe)
                            {
                                jinxReward.rewardType = "GoldFish";
                                int yubiCount = FaLaoHuHang.JieFaLaoZheng(partDataByPartId.ReturnYuBi);
                                // The refund scales with the count. For example, a ReturnYuBi of
                                // 20 with a count of 2 gives 40 GoldFish.
                                jinxReward.rewardCount = yubiCount * _JinxReward.rewardCount;
                                FlurryStatisticsGame.GoldFish_GetWay_SuperBox(jinxReward.rewardCount, "openbox_duplicateitem");
                            }
                            else
                            {
                                jinxReward.rewardType = "q000";
                                int baoShiCount = FaLaoHuHang.JieFaLaoZheng(partDataByPartId.ReturnXinPian);
                                jinxReward.rewardCount = baoShiCount * _JinxReward.rewardCount;                      
                                FlurryStatisticsGame.Coin_Get_Way_DuplicateItemChange(jinxReward.rewardCount, _JinxReward.rewardType);
                            }
                            break;
                        }
                        default:
                        {
                            // Fragments convert one to one into dust, while a whole part is worth
                            // its full fragment cost: with HeChengSuiPianCost 30, two whole parts
                            // give 60 ShanZhiFenChen.
                            int needSuiPian = _JinxReward.rewardCount;
                            if (!flag2)
                            {
                                needSuiPian *= FaLaoHuHang.JieFaLaoZheng(partDataByPartId.HeChengSuiPianCost);
                            }
                            jinxReward.rewardType = "ShanZhiFenChen";
                            jinxReward.rewardCount = needSuiPian;
                            break;
                        }
                    }
                }
                else
                {
                    // Fragment merge applies only when a valid user id exists. The held fragment
                    // count is read back with the user id stripped out of the decoded text.
                    bool flag = false;
                    if (flag2)
                    {
                        var PlayId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                        if (!string.IsNullOrEmpty(PlayId) && !"-1".Equals(PlayId))
                        {
                            int num5 = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetOwnShanZhiPartSuiPianCount(partDataByPartId)).Replace(PlayId, ""));
                            int num2 = FaLaoHuHang.JieFaLaoZheng(partDataByPartId.HeChengSuiPianCost);
                            // When held plus incoming fragments reach the cost, the stored
                            // fragments are deleted here and the reward becomes one whole part.
                            // For example, 25 held plus 5 incoming against a cost of 30 converts.
                            // Extra fragments above the cost are not carried over.
                            if (num5 + _JinxReward.rewardCount >= num2)
                            {
                                flag = true;
                                JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().DelectOwnShanZhiPartSuiPianCount(partDataByPartId);
                            }
                        }
                    }
                    if (flag)
                    {
                        jinxReward.rewardType = partDataByPartId.UniqueId;
                        jinxReward.rewardCount = 1;
                    }
                    else
                    {


                        // Otherwise the reward passes through unchanged, keeping any "_SuiPian"
                        // suffix so CollectRewardPure adds fragments.
                        jinxReward.rewardType = _JinxReward.rewardType;
                        jinxReward.rewardCount = _JinxReward.rewardCount;
                    }
                }
            }
            else
            {
                // For the T variant, every letter t is removed from the lowercased id, so "eT12"
                // becomes "e12".
                string partId2 = _JinxReward.rewardType.ToLower().Replace("t", "");
                IPartData partDataByPartId2 =
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                        .GetPartDataByPartId(partId2);
                if (FaLaoHuHang.JieFaLaoZi(partDataByPartId2.IsOwn)
                        .Equals(partDataByPartId2.UniqueId + "_8888") && NeedChange) {
                    // An owned T-variant part with NeedChange true becomes 10 diamonds per unit;
                    // otherwise the plain part id is returned with the same count.
                    jinxReward.rewardType = "q001";
                    jinxReward.rewardCount = 10 * _JinxReward.rewardCount;
                    FlurryStatisticsGame.Diamond_Get_Way_DuplicateItemChange(jinxReward.rewardCount, _JinxReward.rewardType);
                } else {
                    jinxReward.rewardType = partId2;
                    jinxReward.rewardCount = _JinxReward.rewardCount;
                }
            }
        } else if (_JinxReward.rewardType.Substring(0, 1).Equals("w") ||
                   _JinxReward.rewardType.Substring(0, 1).Equals("W")
        ) {
            // 普通座椅
            if (!_JinxReward.rewardType.Substring(1, 1).Equals("T") &&
                !_JinxReward.rewardType.Substring(1, 1).Equals("t")) {
                // The weapon number is parsed from the text after the first letter; the T variant
                // below parses from the third character, so "WT7" also looks up 7.
                ZuoLuoData zuoLuoData =
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                        .GetZuoLuoData(int.Parse(_JinxReward.rewardType.Substring(1)));
                // Owned weapons follow the same refund split as FaXing parts: GoldFish from
                // ReturnYuBi for blind box rewards, otherwise coins from ReturnXinPian, each times
                // the count.
                if (FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888") && NeedChange)
                {
                    if (RewardFromManghe)
                    {
                        jinxReward.rewardType = "GoldFish";
                        int zuoluoYubiCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoData.ReturnYuBi);
                        jinxReward.rewardCount = zuoluoYubiCount * _JinxReward.rewardCount;
                        FlurryStatisticsGame.GoldFish_GetWay_SuperBox(jinxReward.rewardCount,
                            "openbox_duplicateitem");
                    }
                    else
                    {
                        jinxReward.rewardType = "q000";
                        int zuoluoCoinCount = FaLaoHuHang.JieFaLaoZheng(zuoLuoData.ReturnXinPian);
                        jinxReward.rewardCount = zuoluoCoinCount * _JinxReward.rewardCount;
                        FlurryStatisticsGame.Coin_Get_Way_DuplicateItemChange(jinxReward.rewardCount,
                            _JinxReward.rewardType);
                    }
                }
                else {
                    jinxReward.rewardType = _JinxReward.rewardType;
                    jinxReward.rewardCount = _JinxReward.rewardCount;
                }
            } else {
                ZuoLuoData loLuoData2 =
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                        .GetZuoLuoData(int.Parse(_JinxReward.rewardType.Substring(2)));
                // An owned T-variant weapon becomes 10 diamonds per unit.
                if (FaLaoHuHang.JieFaLaoZi(loLuoData2.IsOwn).Equals(loLuoData2.UniqueId + "_8888") && NeedChange) {
                    jinxReward.rewardType = "q001";
                    jinxReward.rewardCount = 10 * _JinxReward.rewardCount;
                    FlurryStatisticsGame.Diamond_Get_Way_DuplicateItemChange(10, _JinxReward.rewardType);
                } else {
                    jinxReward.rewardType = _JinxReward.rewardType;
                    jinxReward.rewardCount = _JinxReward.rewardCount;
                }
            }
        } else if (_JinxReward.rewardType.Substring(0, 1).Equals("a") ||
                   _JinxReward.rewardType.Substring(0, 1).Equals("A")
        ) {
            // The prefix is normalised to lowercase, so "A5" is checked and returned as "a5".
            var ItemName = "a" + _JinxReward.rewardType.Substring(1, _JinxReward.rewardType.Length - 1);
            if (userIconDataService.GetUserIconIsOwn(ItemName) && NeedChange) {
                UserIcon userIcon =
                    JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(ItemName, true);
                if (RewardFromManghe)
                {
                    jinxReward.rewardType = "GoldFish";
                    jinxReward.rewardCount = FaLaoHuHang.JieFaLaoZheng(userIcon.ReturnYuBi) * _JinxReward.rewardCount;
                    FlurryStatisticsGame.GoldFish_GetWay_SuperBox(jinxReward.rewardCount,"openbox_duplicateitem");              
                }else
                {
                    // Outside blind boxes, the duplicate icon is exchanged for the icon's own
                    // ReturnReward type, with its count multiplied by the incoming count.
                    jinxReward.rewardType = userIcon.ReturnReward.rewardType;
                    jinxReward.rewardCount = userIcon.ReturnReward.rewardCount * _JinxReward.rewardCount;
                    FlurryStatisticsGame.Diamond_Get_Way_DuplicateItemChange(jinxReward.rewardCount,
                        "ChangeIcon_"+userIcon.UniqueId);
                }
            }
            else {
                jinxReward.rewardType = ItemName;
                jinxReward.rewardCount = _JinxReward.rewardCount;
            }
        } else if (_JinxReward.rewardType.StartsWith("FD")) {
            // An owned FD item becomes 50 diamonds per unit: a count of 2 gives 100.
            if (roleService.GetLuFeiDetailDataByGoodsId(_JinxReward.rewardType).IsOwn && NeedChange) {
                jinxReward.rewardType = "q001";
                jinxReward.rewardCount = 50 * _JinxReward.rewardCount;
                FlurryStatisticsGame.Diamond_Get_Way_DuplicateItemChange(jinxReward.rewardCount, jinxReward.rewardType);
            } else {
                jinxReward.rewardType = _JinxReward.rewardType;
                jinxReward.rewardCount = _JinxReward.rewardCount;
            }
        } else if (_JinxReward.rewardType.Substring(0, 1).Equals("K") ||
                   _JinxReward.rewardType.Substring(0, 1).Equals("k")
        ) {
            LuFeiData luFeiData = roleService.GetLuFeiData(_JinxReward.rewardType);
            // Unlike the other branches, this check ignores NeedChange. An already collected k
            // item always becomes 500 diamonds per unit.
            if (roleService.CheckIsGet(luFeiData))
            {
                jinxReward.rewardType = "q001";
                jinxReward.rewardCount = 500 * _JinxReward.rewardCount;
                FlurryStatisticsGame.Diamond_Get_Way_DuplicateItemChange(jinxReward.rewardCount, _JinxReward.rewardType);
            } else {
                jinxReward = _JinxReward;
            }
        } else if (_JinxReward.rewardType.Substring(0, 1).Equals("t") ||
                   _JinxReward.rewardType.Substring(0, 1).Equals("T")) {
            // Tools and q rewards only have their first letter lowercased and keep the count, so
            // "T003" becomes "t003".
            jinxReward.rewardType = "t" + _JinxReward.rewardType.Substring(1, _JinxReward.rewardType.Length - 1);
            jinxReward.rewardCount = _JinxReward.rewardCount;
        } else if (_JinxReward.rewardType.Substring(0, 1).Equals("Q") ||
                   _JinxReward.rewardType.Substring(0, 1).Equals("q")
        ) {
            jinxReward.rewardType = "q" + _JinxReward.rewardType.Substring(1, _JinxReward.rewardType.Length - 1);
            jinxReward.rewardCount = _JinxReward.rewardCount;
        }
        else if (_JinxReward.rewardType.StartsWith("Pose"))
        {
            // Pose rewards need a valid user id. Without one this method returns null, and callers
            // receive null instead of a reward.
            var UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            if (string.IsNullOrEmpty(UserId) || "-1".Equals(UserId))
            {
                return null;
            }
            var isSuiPian = _JinxReward.rewardType.EndsWith("_SuiPian");
            var posePartId = _JinxReward.rewardType.Replace("_SuiPian", "");
            // The same string CollectPoseReward builds for a whole pose. Ownership holds when the
            // stored value, decoded with the user id removed, equals the pose id.
            var Key = FaLaoHuHang.JiaFaLao(posePartId + UserId);
            if (FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().IsGotShanZhiPose(Key)).Replace(UserId, "")
                .Equals(posePartId) && NeedChange)
            {
                // An owned pose converts to dust like a part: fragments one to one, a whole pose
                // times its HeChengSuiPianCost.
                int rewardCount = _JinxReward.rewardCount;
                if (!isSuiPian)
                {
                    var shanzhiPoseConfig = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiZiTaiConfig(posePartId);
                    rewardCount *= FaLaoHuHang.JieFaLaoZheng(shanzhiPoseConfig.HeChengSuiPianCost);
                }
                jinxReward.rewardType = "ShanZhiFenChen";
                jinxReward.rewardCount = rewardCount;
            }
            else
            {
                bool flag = false;
                if (isSuiPian)
                {
                    var shanzhiPoseConfig = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiZiTaiConfig(posePartId);   
                    var PlayId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                    // The held pose fragment count is decoded with JieFaLaoZi, unlike the part
                    // path, which uses LianHuaQingWenstr. The user id is stripped before parsing.
                    int num5 =IntTool.Parse( FaLaoHuHang.JieFaLaoZi( JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                        .GetOwnShanZhiPoseSuiPianCount(shanzhiPoseConfig)).Replace(PlayId, ""));
                    int num2 = FaLaoHuHang.JieFaLaoZheng(shanzhiPoseConfig.HeChengSuiPianCost);
                    // Reaching the cost deletes the stored pose fragments by key and returns one
                    // whole pose under the id without its suffix.
                    if (num5 + _JinxReward.rewardCount >= num2)
                    {
                        flag = true;
                        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().DelectOwnShanZhiPoseSuiPianCount(Key);
                    }
                }
                if (flag)
                {
                    jinxReward.rewardType = posePartId;
                    jinxReward.rewardCount = 1;
                }
                else
                {
                    jinxReward.rewardType = _JinxReward.rewardType;
                    jinxReward.rewardCount = _JinxReward.rewardCount;
                }
            }
        }else if (_JinxReward.rewardType.StartsWith("LC_"))
        {
            // Leaderboard cards use the weapon refund rule: GoldFish from ReturnYuBi inside blind
            // boxes, coins from ReturnXinPian otherwise, each scaled by the count.
            LeaderboardCardData leaderboardCardData = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(_JinxReward.rewardType);
            if (FaLaoHuHang.JieFaLaoZi(leaderboardCardData.IsOwn).Equals(leaderboardCardData.UniqueId + "_8888") && NeedChange)
            {
                if (RewardFromManghe)
                {
                    jinxReward.rewardType = "GoldFish";
                    int zuoluoYubiCount = FaLaoHuHang.JieFaLaoZheng(leaderboardCardData.ReturnYuBi);
                    jinxReward.rewardCount = zuoluoYubiCount * _JinxReward.rewardCount;
                    FlurryStatisticsGame.GoldFish_GetWay_SuperBox(jinxReward.rewardCount,
                        "openbox_duplicateitem");
                }
                else
                {
                    jinxReward.rewardType = "q000";
                    int zuoluoCoinCount = FaLaoHuHang.JieFaLaoZheng(leaderboardCardData.ReturnXinPian);
                    jinxReward.rewardCount = zuoluoCoinCount * _JinxReward.rewardCount;
                    FlurryStatisticsGame.Coin_Get_Way_DuplicateItemChange(jinxReward.rewardCount,
                        _JinxReward.rewardType);
                }
            }
            else
            {
                jinxReward.rewardType = _JinxReward.rewardType;
                jinxReward.rewardCount = _JinxReward.rewardCount;
            }
        }
        else {
            // Any other type is returned as the same object that was passed in.
            jinxReward = _JinxReward;
        }

        return jinxReward;
    }

    //姿态或姿态碎片（_SuiPian）：两条领奖链只在存档刷新上不同
    private void CollectPoseReward(string CollectrewardId, string haoDuo, string userId, bool gotFlush, bool flushNow)
    {
        // A fragment reward adds to the pose's fragment count. The pose config is looked up by the
        // id without "_SuiPian".
        if (CollectrewardId.EndsWith("_SuiPian"))
        {
            var shanzhiPoseConfig = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiZiTaiConfig(CollectrewardId.Replace("_SuiPian", ""));
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().AddOwnShanZhiPoseSuiPianCount(shanzhiPoseConfig, haoDuo, flushNow);
        }
        else
        {
            // A whole pose stores two encoded strings that join the id and the user id in opposite
            // orders. The second matches the key GetRealReward passes to IsGotShanZhiPose. The
            // pose is then flagged new.
            var userIdEncry = FaLaoHuHang.JiaFaLao(userId + CollectrewardId);
            var CollectrewardIdEncry = FaLaoHuHang.JiaFaLao(CollectrewardId + userId);
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetIsGotShanZhiPose(userIdEncry, CollectrewardIdEncry, gotFlush);
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetIsNewPose(CollectrewardId, true, flushNow);
        }
    }

    /// <summary>
    /// Uses the same dispatch as CollectRewardPure, but the caller's flushNow is passed to
    /// SaveCharactersData and most inner service calls receive false. Passing false for both flags
    /// leaves persisting to the caller.
    /// </summary>
    public void NewCollectRewardPure(string CollectrewardId, string haoDuo, bool flushNow, bool SaveDataNow,string className,string funName) {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId)) {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // The tool count is added with its flush argument false, and flushNow then decides whether
        // the character data is written.
        if (CollectrewardId.Substring(0, 1).Equals("t") ) {
            JinxServiceFactory.SharedJinxServiceFactory().GetToolService().AddPregameToolCountWithToolId(CollectrewardId, FaLaoHuHang.JieFaLaoZheng(haoDuo), false);
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("q")) {
            if (CollectrewardId == "q000") {
                // Both currency calls pass false for every flag, where CollectRewardPure passes
                // true for some of them.
                this.HuoBiDataService.JiaJinB(haoDuo,className,funName,false,false);
            }
            else if (CollectrewardId == "q001") {
                this.HuoBiDataService.JiaZuanB1Zheng(haoDuo, className, funName, false, false, false);
            }
            else if (CollectrewardId == "q003") {
            }
            else if (CollectrewardId == "q004") 
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var qiaoyeCdKey = (QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", intCount, userId)));
                JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddQiaoYeBiC(qiaoyeCdKey, className, funName, false);                
            }
            else if (CollectrewardId == "q100") {
                userInfoService.AddStrengthCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), false);
            }
            else if (CollectrewardId == "qm000")
            {
                this.HuoBiDataService.AddMailCoinCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), className, funName, false);
            }
            else if (CollectrewardId == "qm001")
            {
                this.HuoBiDataService.AddMailDiamondCount(FaLaoHuHang.JieFaLaoZheng(haoDuo), className, funName, false);
            }
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("e") || CollectrewardId.Substring(0, 1).Equals("E") || CollectrewardId.Substring(0, 1).Equals("h")) {
            bool flag2 = CollectrewardId.EndsWith("_SuiPian");
            string partId = flag2 ? CollectrewardId.Replace("_SuiPian", "") : CollectrewardId;
            IPartData partDataByPartId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(partId);
            if (!FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsOwn).Equals(partDataByPartId.UniqueId + "_8888")) {
                if (flag2) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().AddOwnShanZhiPartSuiPianCount(partDataByPartId, haoDuo);
                } else {
                    if (FaLaoHuHang.JieFaLaoZi(partDataByPartId.IsTry).Equals(partDataByPartId.UniqueId + "_7777")) {
                        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetYiFuBuJToYouYiKu(FaLaoHuHang.JiaFaLao(3333), partDataByPartId.UniqueId, 0);
                    }

                    // The ownership value is written with the flush argument false; the later
                    // SaveCharactersData call follows flushNow.
                    JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao(FaLaoHuHang.JiaFaLao(partDataByPartId.UniqueId + "_8888"), partDataByPartId.UniqueId, 0, false);

                    roleService.SaveCharactersData(flushNow);
                }
            }
        }
        else if (CollectrewardId.Substring(0, 1).Equals("w") || CollectrewardId.Substring(0, 1).Equals("W")) {
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }

            ZuoLuoData zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(CollectrewardId.Substring(1, CollectrewardId.Length - 1)));
            if (!FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsOwn).Equals(zuoLuoData.UniqueId + "_8888")) {
                if (FaLaoHuHang.JieFaLaoZi(zuoLuoData.IsTry).Equals(zuoLuoData.UniqueId + "_7777")) {
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetMaoTaiShi(zuoLuoData.UniqueIdInt, FaLaoHuHang.JiaFaLao(0));
                }

                // Weapon ownership is stored without flushing, while the new flag and the
                // character save follow flushNow.
                JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetWpYou(zuoLuoData.UniqueIdInt, FaLaoHuHang.JiaFaLao(zuoLuoData.UniqueId + "_8888"), false);
                JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetZuoLuoIsNew(zuoLuoData.UniqueIdInt, true, flushNow);
                roleService.SaveCharactersData(flushNow);
            }
        }
        else if (CollectrewardId.Substring(0, 1).Equals("a")) {
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }

            if (!userIconDataService.GetUserIconIsOwn(CollectrewardId)) {
                userIconDataService.SetUserIconIsOwn(CollectrewardId, true, false);
                userIconDataService.SetUserIconisNew(CollectrewardId, true, false);
                roleService.SaveCharactersData(flushNow);
            }
        }
        else if (CollectrewardId == "NotAdCoin") {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().AddGuangGaoBiCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId.Substring(0, 1).Equals("k")) {
            LuFeiData luFeiData = roleService.GetLuFeiData(CollectrewardId);
            if (!roleService.CheckIsGet(luFeiData)) {
                roleService.RecordGetLuFei(CollectrewardId);
                roleService.SaveCharactersData(flushNow);
            }
        } else if (CollectrewardId == "NC001") {
            nurseShopDataService.AddNurseChestCount(haoDuo);
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "NC002") {
            nurseShopDataService.AddNurseSaleChestCount(haoDuo);
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "goldticks") {
            userInfoService.SetEventGoldTicksCount(userInfoService.GetEventGoldTicksCount() + FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "freepower") {
            roleService.GetDefaultCharacter().isInfinitePowerForTest = true;
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "noadsfreecoin") {
            roleService.GetDefaultCharacter().IsINNoADsInFreecoinForTest = true;
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "freecointriplecard") {
            roleService.GetDefaultCharacter().IsINTripleInFreecoinForTest = true;
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "noadsrebirth") {
            roleService.GetDefaultCharacter().IsINNoADsRebirthForTest = true;
            roleService.SaveCharactersData(flushNow);
        } else if (CollectrewardId == "noadsGameOver") {
            roleService.GetDefaultCharacter().IsGameOver3timeRewardNoAD = true;
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "checknameticks")
        {
            userInfoService.SetNickNameIsChange(false);
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "GenderCard")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetIsChangeGender(false);
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "yurenbi")
        {
            SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount(haoDuo, className, funName, false);
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "CardHuanHua")
        {
            HuoBiDataService.AddHuanHuaCardCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "gailv")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().addLanMaWeiGaiLv(FaLaoHuHang.JieFaLaoZheng(haoDuo));
            roleService.SaveCharactersData(flushNow);
        }else if (CollectrewardId.StartsWith("nurse"))
        {            
            if (CollectrewardId == "nurse1")
            {
                nurseShopDataService.AddNurseLanYaoCount(haoDuo);
            }
            else if (CollectrewardId == "nurse2")
            {
                nurseShopDataService.AddNurseHongYaoCount(haoDuo);
            }
            else if (CollectrewardId == "nurse3")
            {
                nurseShopDataService.AddNurseJinYaoCount(haoDuo);
            }else if (CollectrewardId == "nurse4")
            {
                nurseShopDataService.AddNurseLanHongYaoCount(haoDuo);
            }

            roleService.SaveCharactersData(flushNow);
        }
        else if (CollectrewardId == "SpecialLevelModel")
        {
            roleService.GetDefaultCharacter().IsSpecialLevelModel = true;
            roleService.SaveCharactersData(flushNow);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_SPECIALMODE_GAMEBTN);
        }
        else if (CollectrewardId == "MonthCard")
        {
            userInfoService.SetMonthlyCardFunctionActive(true);
        }else if (CollectrewardId == "rebirthtool")
        {
            userInfoService.AddRebirthItemCount(FaLaoHuHang.JieFaLaoZheng(haoDuo));
        }
        else if (CollectrewardId == "GameCoin")
        {
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
            blindBoxService.ZhengHeBiMaoTai(key, className, funName, false);
        }
        else if (CollectrewardId == "GoldFish")
        {
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
            blindBoxService.ZengYuBiMaoTai(key, className, funName, false);
        }
        else if (CollectrewardId.StartsWith("BlindBox"))
        {
            if (CollectrewardId.EndsWith("1"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.S.ToString()), key, className, funName, false);
            }else if (CollectrewardId.EndsWith("2"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.A.ToString()), key, className, funName, false);
            }else if (CollectrewardId.EndsWith("3"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.B.ToString()), key, className, funName, false);
            }
            else if (CollectrewardId.EndsWith("4"))
            {
                var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
                var key = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", intCount, userId));
                blindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(BlindBoxLevel.C.ToString()), key, className, funName, false);
            }
        }else if (CollectrewardId.StartsWith("FD"))
        {
            string myValue = GanSiNiGeSB.Encryp(9999);
            roleService.SetLuFeiDetailIsOwn(CollectrewardId, myValue, "", false);
            roleService.Save_DressUpIsNew(CollectrewardId, true, false);
        }
        else if (JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService().IsHuoDongReward(CollectrewardId))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService().AddHuoDongReward(CollectrewardId, haoDuo, className, funName);
        }else if (CollectrewardId.StartsWith("ShanZhiFenChen"))
        {
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var key = (QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", intCount, userId)));
            JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager().AddShanZhiFenChenCount(key, className, funName, false);
        }else if (CollectrewardId.StartsWith("Pose"))
        {
            // The ownership write never flushes here; only the new-pose flag and fragment counts
            // follow flushNow.
            CollectPoseReward(CollectrewardId, haoDuo, userId, false, flushNow);
        }else if (CollectrewardId.StartsWith("DaoGuang_"))
        {
            var userIdEncry = FaLaoHuHang.JiaFaLao(userId + CollectrewardId);
            var CollectrewardIdEncry = FaLaoHuHang.JiaFaLao(CollectrewardId + userId);
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetIsOwnDaoGuang(userIdEncry, CollectrewardIdEncry);
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetIsNewDaoGuang(CollectrewardId, true);
        }else if(CollectrewardId.Equals("YueKa_XMoZu") || CollectrewardId.Equals("JiKa_ZMoZu"))
        {
            var key = QiaoGeNiuBi.BoJiBan(JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao() + CollectrewardId);
            JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().SetYueKaYiGouMai(key);
        }else if (CollectrewardId.StartsWith("CJHeiDong"))
        {            
            var intCount = FaLaoHuHang.JieFaLaoZheng(haoDuo);
            var textEncry = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", userId, intCount));
            var CollectrewardIdEncry = FaLaoHuHang.JiaFaLao(CollectrewardId);
            // Unlike CollectRewardPure, which always passes true, the HeiDong grant follows the
            // caller's flushNow.
            JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager()
                .AddHeiDongHuoBi(CollectrewardIdEncry, textEncry,className,funName,flushNow);
        }else if (CollectrewardId.StartsWith("LC_"))
        {
            if (FaLaoHuHang.JieFaLaoZheng(haoDuo) > 1) {
                GameGate.sharedInstance.ShowYouCHEATme("xiuGai" + CollectrewardId + "===");
                return;
            }
            LeaderboardCardData leaderboardCardData = JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().GetLeaderboardCardData(CollectrewardId);
            if (!FaLaoHuHang.JieFaLaoZi(leaderboardCardData.IsOwn).Equals(leaderboardCardData.UniqueId + "_8888"))
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().SetLeaderboardCardIsOwn(leaderboardCardData, FaLaoHuHang.JiaFaLao(leaderboardCardData.UniqueId + "_8888"), false);
                JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().SetIsNewCard(leaderboardCardData,true,flushNow);
            }
        }

        // As in CollectRewardPure, both refresh notifications are posted after every grant that
        // passes the early checks.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
        if (SaveDataNow) {
            JinxHttpClien.SharedJinxHttpClien().SaveUserData();
        }
    }

    /// <summary>
    /// For players at country level C, every NotAdCoin entry is replaced by coins. Other players
    /// get back the same list instance unchanged.
    /// </summary>
    public List<JinxReward> CheckCountryLevelReward(List<JinxReward> needCheck) {
        // The current millisecond is passed as extra text and then removed as "|" plus that text
        // from the decoded level, before the rest is parsed as a CountryLevel.
        string p_extendedInformation = System.DateTime.Now.Millisecond.ToString();
        if (BrireRel.EnumGetter<CountryLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(p_extendedInformation)).Replace("|" + p_extendedInformation, ""), 0) == CountryLevel.C) {
            List<JinxReward> list = new List<JinxReward>();
            for (int i = 0; i < needCheck.Count; i++) {
                if (needCheck[i].rewardType == "NotAdCoin") {
                    JinxReward item = new JinxReward();
                    item.rewardType = "q000";
                    // The swap multiplies the count by 888: a NotAdCoin count of 3 becomes 2664
                    // coins.
                    item.rewardCount = needCheck[i].rewardCount * 888;
                    list.Add(item);
                } else {
                    // Entries other than NotAdCoin are added to the new list as the same objects,
                    // not copies.
                    list.Add(needCheck[i]);
                }
            }

            return list;
        }

        return needCheck;
    }

    /// <summary>
    /// Single-reward form of the level C swap. It always returns a new object, either a copy of the
    /// input or the coin replacement.
    /// </summary>
    public JinxReward CheckCountryLevelReward(JinxReward needCheck) {
        string extendedInformation = System.DateTime.Now.Millisecond.ToString();
        CountryLevel enum1 = BrireRel.EnumGetter<CountryLevel>.GetEnum(FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetCurRenLeiLevel(extendedInformation)).Replace("|" + extendedInformation, ""), 0);
        JinxReward JinxReward = new JinxReward(needCheck);
        if (enum1 == CountryLevel.C && needCheck.rewardType == "NotAdCoin") {
            JinxReward = new JinxReward();
            JinxReward.rewardType = "q000";
            // A NotAdCoin count of 2 becomes 1776 coins at level C. Any other type or level
            // returns the copy made above.
            JinxReward.rewardCount = needCheck.rewardCount * 888;
        }

        return JinxReward;
    }
}
