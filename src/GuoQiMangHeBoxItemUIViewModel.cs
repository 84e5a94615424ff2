/*
 * Shows how many boxes of one level the player holds and opens all of them at once on request.
 * RefreshBoxCountLab reads the stored count through mBlindBoxService.NaJiBieHeMaoTai and
 * FaLaoHuHang.JieFaLaoZi, strips the user ID from the text and writes the result into mBoxCount,
 * which OnInite binds to the view label. ClickOpenAllBox draws one reward per box, applies the
 * pity counter when the level has a BaoDiChest, and converts repeat items into GoldFish or
 * ShanZhiFenChen. It then deducts the boxes, grants the merged rewards and passes a QuickOpenData
 * to the callback stored by InitBoxItem. InitBoxItem must run before either method, because both
 * read CurBoxData.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(GuoQiMangHeBoxItemUIView))]
public class GuoQiMangHeBoxItemUIViewModel : ViewModeBase<GuoQiMangHeBoxItemUIView>
{
    /// <summary>
    /// Starts at 0. Every assignment to Value goes to the label through the event added in OnInite.
    /// </summary>
    private BindableProperty<int> mBoxCount = new BindableProperty<int>(skipSameValue: true, 0);
    private BlindBoxChestData CurBoxData;
    private Action<QuickOpenData> mOpenAllCallback;
    /// <summary>
    /// Fetched from the factory on each access, not cached.
    /// </summary>
    private BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
    protected override void OnInite()
    {
        base.OnInite();
        // After this binding, setting mBoxCount.Value is the only step needed to update the count
        // label.
        mBoxCount.AddEvent(mUIView.SetLabCount, -1, true);
    }
    /// <summary>
    /// Stores the level data and the callback that ClickOpenAllBox later invokes with its results,
    /// then shows the current count.
    /// </summary>
    public void InitBoxItem(BlindBoxChestData BoxData, Action<QuickOpenData> openAllCallback)
    {
        CurBoxData = BoxData;
        mOpenAllCallback = openAllCallback;
        RefreshBoxCountLab();
    }
    private void RefreshBoxCountLab()
    {

        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Runs only when reading the count throws. It logs, passes a value built from 0 and the
        // user ID through ZengJiBieHeMaoTai for this level, saves user data with fNoMerge false
        // and calls ShowYouCHEATme.
        void SetPlayerZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            string secret = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), secret, "JinxBlindBoxOpenBoxPage", "RefreshBoxCountLabZuoBi", fUserData: true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(fNoMerge: false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }
        // The user ID has to be stripped from the stored text, so nothing is read without one. An
        // empty ID or "-1" only logs and leaves the label as it was.
        if (string.IsNullOrEmpty(UserID) || UserID.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密"); return;
        }
        try
        {
            // Replace removes the user ID from the text JieFaLaoZi returns, so text "3" followed
            // by the ID parses to 3. Any exception in this chain, such as a remainder that is not
            // a number, goes to SetPlayerZuoBi.
            int BoxCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(mBlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, ""));
            mBoxCount.Value = BoxCount;
        }
        catch (System.Exception e)
        {
            SetPlayerZuoBi();
        }
    }
    /// <summary>
    /// 点击箱子一键开箱
    /// </summary>
    private void ClickOpenAllBox()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        void SetPlayerZuoBi()
        {
            UnityEngine.Debug.Log("作弊了:修改supercoin");
            string secret = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), secret, "JinxBlindBoxOpenBoxPage", "QuickOpenBoxZuoBi", fUserData: true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(fNoMerge: false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }
        if (string.IsNullOrEmpty(UserID) || UserID.Equals("-1"))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密"); return;
        }

        // Tells the catch block whether the failure happened while reading the count, which leads
        // to SetPlayerZuoBi, or in the opening steps after it, which are only logged.
        bool countParsed = false;
        try
        {
            int BoxCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(mBlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, ""));
            countParsed = true;
            // A negative count opens nothing. A count of 0 skips the draw loop but still writes 0,
            // grants nothing and invokes the callback with an empty queue.
            if (BoxCount < 0)
            {
                return;//跳过
            }
            // The chest's candidate rewards. Each draw picks an index from 0 up to Counntlist with
            // RandomEx.ForLoopNext.
            var list = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetChestProbability(CurBoxData.ChestId);
            int Counntlist = list.Count;
            Dictionary<string, JinxReward> finalRewardDic = new Dictionary<string, JinxReward>();
            Dictionary<string, JinxBlindBosShopQuickItemData> ShowRewardDic = new Dictionary<string, JinxBlindBosShopQuickItemData>();
            JinxBlindBosShopQuickItemData ShowReward;
            List<string> showList = new List<string>();
            GoodsInfo good;
            QuickOpenData OpenData = new QuickOpenData();
            int randomCode;
            // These three values feed the redraw condition below. openBoxCount is the total before
            // this batch, so draw i compares openBoxCount + i.
            int userChongzhi = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
            int openBoxCount = FlurryStatisticsGame.GetUserTotalOpenBoxCount(CurBoxData.Level);
            int roleLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
            JinxReward finalReward;
            string BaoDiChest = FaLaoHuHang.JieFaLaoZi(CurBoxData.BaoDiChest);
            // A BaoDiChest that decodes to "none" turns the pity step off.
            bool isBaoDIMangHe = !BaoDiChest.Equals("none");
            // Running pity counter, kept in its JiaFaLao form. It changes after each draw but is
            // saved only at the end of the try block.
            string baoDiCount = mBlindBoxService.GetCurBaoDiCost(CurBoxData.Level);
            int maxBaoDiValue = FaLaoHuHang.JieFaLaoZheng(this.CurBoxData.BaoDiCost);

            // Pity step run after each draw. A reward whose type starts with "w" resets the
            // counter to 0. Any other reward raises it by one, and on reaching maxBaoDiValue the
            // draw is replaced by OpenTheChest(BaoDiChest) and the counter resets. Example: with
            // maxBaoDiValue 10 and counter 9, a non-"w" draw makes 10, so the pity chest replaces
            // it and the counter returns to 0.
            void BaoDiMangHe()
            {
                if (finalReward.rewardType.StartsWith("w"))
                {
                    baoDiCount = FaLaoHuHang.JiaFaLao(0);
                    Debug.Log("自己抽到了武器");
                    return;
                };
                int curValue = FaLaoHuHang.JieFaLaoZheng(baoDiCount);
                curValue++;
                if (curValue >= maxBaoDiValue)
                {
                    finalReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().OpenTheChest(BaoDiChest);
                    Debug.Log("保底了");
                    baoDiCount = FaLaoHuHang.JiaFaLao(0);
                    return;
                }
                else
                {
                    baoDiCount = FaLaoHuHang.JiaFaLao(curValue);
                }
            }

            for (int i = 0; i < BoxCount; i++)
            {
                randomCode = RandomEx.ForLoopNext(0, Counntlist);
                finalReward = new JinxReward(list[randomCode]);
                // Redraws while the reward has an OpenCanGetCost entry, userChongzhi is below its
                // ChongZhi, and either roleLevel is at or below its RoleLevel or openBoxCount + i
                // is at or below its OpenCount. Example: ChongZhi 100, RoleLevel 5, OpenCount 20,
                // userChongzhi 0, roleLevel 8, openBoxCount 18. Draw i=2 gives 20 and is redrawn,
                // while draw i=3 gives 21 and is kept.
                while (mBlindBoxService.GetOpenCanGetCost(finalReward.rewardType, out OpenCanGetCost openCanGetCost)
                    && userChongzhi < FaLaoHuHang.JieFaLaoZheng(openCanGetCost.ChongZhi)
                    && (roleLevel <= FaLaoHuHang.JieFaLaoZheng(openCanGetCost.RoleLevel) || (openBoxCount + i) <= FaLaoHuHang.JieFaLaoZheng(openCanGetCost.OpenCount)))
                {
                    randomCode = RandomEx.ForLoopNext(0, Counntlist);
                    finalReward = new JinxReward(list[randomCode]);
                }
                if (isBaoDIMangHe)
                {
                    BaoDiMangHe();
                }
                // The display copy is made after the pity step but before the conversion below, so
                // the result list shows the drawn type. Entries are merged by type. ShowReward is
                // stored by reference only when its type is new, so flags set on it later in this
                // pass reach the list only for a first occurrence.
                ShowReward = new JinxBlindBosShopQuickItemData();
                ShowReward.reward = new JinxReward(finalReward);
                ShowReward.NeedShowChestUI = false;
                if (ShowRewardDic.TryGetValue(ShowReward.reward.rewardType, out JinxBlindBosShopQuickItemData showRewardValue))
                {
                    showRewardValue.reward.rewardCount += ShowReward.reward.rewardCount;
                }
                else
                {
                    ShowRewardDic.Add(ShowReward.reward.rewardType, ShowReward);
                }

                // Types starting with h, a, e or w are items. The first copy for which isYYHaoinfo
                // is false and that is not yet in showList is kept and flagged for the chest UI
                // and the New tag. Every other copy is converted.
                if ((finalReward.rewardType.StartsWith("h") ||
                 finalReward.rewardType.StartsWith("a") ||
                 finalReward.rewardType.StartsWith("e") || finalReward.rewardType.StartsWith("w")))
                {
                    good = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(finalReward.rewardType);
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(good) || showList.Contains(finalReward.rewardType))
                    {
                        //show UI了之转换物品,和物品数量
                        if (finalReward.rewardType.StartsWith("e"))
                        {
                            // Repeat "e" items become ShanZhiFenChen worth GetBlackACount. Repeat
                            // h, a and w items become GoldFish worth GetFishCount. Both totals
                            // also go into OpenData for the result window.
                            int count2 = GetBlackACount(finalReward.rewardType);
                            finalReward.rewardType = "ShanZhiFenChen";
                            finalReward.rewardCount = count2;
                            OpenData.ReturnBlackACount += count2;
                        }
                        else
                        {
                            int count1 = GetFishCount(finalReward.rewardType);
                            finalReward.rewardType = "GoldFish";
                            finalReward.rewardCount = count1;
                            OpenData.ReturnFishCount += count1;
                        }
                    }
                    else
                    {
                        //不show直接转换ShowUI
                        ShowReward.NeedShowChestUI = true;
                        ShowReward.NeedShowNew = true;
                        showList.Add(finalReward.rewardType);
                    }
                }
                // Merges the granted rewards, after conversion, by type, so each type is collected
                // once below with its summed count.
                if (finalRewardDic.TryGetValue(finalReward.rewardType, out JinxReward finalRewardValue))
                {
                    finalRewardValue.rewardCount += finalReward.rewardCount;
                }
                else
                {
                    finalRewardValue = new JinxReward(finalReward);
                    finalRewardDic.Add(finalRewardValue.rewardType, finalRewardValue);
                }

            }

            // Runs only after all draws. The label drops to 0 and the level's store receives
            // -BoxCount followed by the user ID, so opening 5 boxes passes "-5" plus the ID.
            this.mBoxCount.Value = 0;
            string be = FaLaoHuHang.JiaFaLao($"{-BoxCount}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), be, "JinxBlindBoxOpenBoxPage", "OpenBox", fUserData: true);

            foreach (var key in finalRewardDic)
            {
                // Each merged reward is granted once, with the box level in the source tag.
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(key.Value, false, "JinxBlindBoxShopBoxPage", $"QuickOpenBox-{CurBoxData.Level}");
            }

            // Reorders the display entries with ItemSort on their type keys, putting item types
            // ahead of converted or other types.
            ShowRewardDic = BrireRel.CollectionExpansion.SortByKey(ShowRewardDic, ItemSort);

            foreach (var ShowBoxGet in ShowRewardDic.Values)
            {
                OpenData.RewardItemQueue.Enqueue(ShowBoxGet);
            }

            // The callback gets the GoldFish and ShanZhiFenChen totals and the ordered display
            // queue. The pity counter is saved only after it returns.
            mOpenAllCallback?.Invoke(OpenData);
            FlurryStatisticsGame.SuperBox_OpenBox(CurBoxData.Level, BoxCount);
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().SetCurBaoDiCost(this.CurBoxData.Level, baoDiCount);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
            // Only a failure while reading the count triggers SetPlayerZuoBi. Errors from the
            // draws or the lookup helpers are only logged.
            if (!countParsed)
            {
                SetPlayerZuoBi();
            }
        }

        // GoldFish value of a converted repeat. "w" types look up ZuoLuo data by the number after
        // the prefix, so "w12" uses Id 12. "e" and "h" types use ShanZhi part data, "a" types use
        // icon data, and any other type gives 0.
        int GetFishCount(string rewardType)
        {
            if (rewardType.StartsWith("w"))
            {
                int Id = int.Parse(rewardType.Substring(1));
                return FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(Id).ReturnYuBi);
            }
            else if (rewardType.StartsWith("e") || rewardType.StartsWith("h"))
            {
                return FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType).ReturnYuBi);
            }
            else if (rewardType.StartsWith("a"))
            {
                return FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(rewardType, true).ReturnYuBi);
            }
            else
            {
                return 0;
            }
        }

        // Same lookups as GetFishCount but reads HeChengSuiPianCost, and has no "a" branch, so "a"
        // types give 0. Above it is called only for "e" types.
        int GetBlackACount(string rewardType)
        {
            if (rewardType.StartsWith("w"))
            {
                int Id = int.Parse(rewardType.Substring(1));
                return FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(Id).HeChengSuiPianCost);
            }
            else if (rewardType.StartsWith("e") || rewardType.StartsWith("h"))
            {
                return FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType).HeChengSuiPianCost);
            }
            else
            {
                return 0;
            }
        }

        // Puts keys that IsFirst accepts before those it rejects and treats two keys of the same
        // group as equal. Example: ("GoldFish", "h3") returns 1, so "h3" goes first.
        int ItemSort(string x, string y)
        {
            if (!IsFirst(x) && IsFirst(y))
            {
                return 1;
            }
            else if (IsFirst(x) && !IsFirst(y))
            {
                return -1;
            }

            return 0;
        }

        // 判断是否以前缀字母开头的函数
        bool IsFirst(string val)
        {
            return val.StartsWith("e") || val.StartsWith("a") || val.StartsWith("h") || val.StartsWith("w");
        }
    }
}
