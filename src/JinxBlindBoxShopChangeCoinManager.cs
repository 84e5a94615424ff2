/*
 * Runs a blind-box shop panel that shows two currency balances, converts them into rewards and
 * opens stored chests in bulk. InitChangeCoinManager subscribes the balance handlers on
 * BlindBoxServiceImpl, starts the countdown and fills the box slots, and OnCloseEvent is the
 * matching teardown that removes those handlers. QuickOpenBox reads the stored open count for a
 * box level and rolls each draw against the chest's reward table, with re-rolls and a
 * guaranteed-weapon counter. It grants the merged rewards, then hands a queue of display entries
 * to StartShowLianChouList, which fills rows of five cells. Stored amounts are decoded with
 * JieFaLaoZi and stripped of the user id; an exception anywhere inside either try block goes to a
 * ZuoBi branch instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JinxBlindBoxShopChangeCoinManager : MonoBehaviour
{

    [SerializeField] private UILabel                    labGameCoinCount;
    [SerializeField] private UILabel                    labYuBiCount;
    /// <summary>
    /// Shows the conversion result of the game coin balance, which OnChangeGameCoinCount sets to
    /// twice the count (7 shows 14).
    /// </summary>
    [SerializeField] private UILabel                    labGameCoinChangeCount;
    [SerializeField] private UILabel                    labYuBiChangeCount;
    [SerializeField] private DaoJishiTool               daoJiShi;
    /// <summary>
    /// Results panel for quick opening; it is hidden on init and filled by QuickOpenBox and the
    /// display coroutine.
    /// </summary>
    [SerializeField] private JinxBlindBosShopLianChouList LianChouList;
    /// <summary>
    /// Child i receives entry i of the chest data in RefreshBoxList, so the chest list needs at
    /// least as many entries as this parent has children.
    /// </summary>
    [SerializeField] private Transform                  BoxParent;
    [SerializeField] private GameObject                 gobjBoxList;
    [SerializeField] private GameObject                 gobjBoxIntro;

    private Action mOnClickChangeTips;
    /// <summary>
    /// Last result row made visible by the display coroutine; it is reset to null before each run
    /// so that the first row always gets DoShow.
    /// </summary>
    private JinxBlindBosShopLianChouItemRow tempRow;

    /// <summary>
    /// Resolved through the factory on every access rather than cached.
    /// </summary>
    private BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();

    private HeiDongDataManager mHeiDongDataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    
    public void InitChangeCoinManager(Action onClickChangeTips, Action onTimeOut)
    {
        mOnClickChangeTips = onClickChangeTips;
        // Registration happens before any UI is filled, and OnCloseEvent must be called later, or
        // these handlers stay registered after the panel closes.
        BlindBoxServiceImpl.RegisterYuBiCountEvent(OnChangeYuBiCount, true);
        BlindBoxServiceImpl.RegisterGameCoinCountEvent(OnChangeGameCoinCount, true);
        // Both objects are shown only when GetIsEnded returns true and are hidden otherwise.
        gobjBoxList.SetActive(mBlindBoxService.GetIsEnded());
        gobjBoxIntro.SetActive(mBlindBoxService.GetIsEnded());
        // The countdown is optional; when present it runs to GetEndTime and then calls onTimeOut.
        if(daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi(mBlindBoxService.GetEndTime(), onTimeOut);
            daoJiShi.gameObject.SetActive(true);
        }

        RefreshBoxList();
        LianChouList.DoHide();
    }

    public void OnCloseEvent()
    {
        BlindBoxServiceImpl.UnregisterYuBiCountEvent(OnChangeYuBiCount);
        BlindBoxServiceImpl.UnregisterGameCoinCountEvent(OnChangeGameCoinCount);
    }

    private void OnChangeGameCoinCount(int count)
    {
        labGameCoinCount.SetTextEx(count);
        // The displayed conversion is doubled, matching the CJHeiDongBi reward that
        // OnClickChangeHuoBi grants.
        labGameCoinChangeCount.SetTextEx(count * 2);
    }

    private void OnChangeYuBiCount(int count)
    {
        labYuBiCount.SetTextEx(count);
        // YuBi converts one to one, so both labels show the same value.
        labYuBiChangeCount.SetTextEx(count);
    }

    private void OnClickChangeHuoBi()
    {
        void SetPlayerZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            mBlindBoxService.ZhengHeBiMaoTai("", "JinxBlindBoxShopManager", "RefreshGameCoinLabZuoBi", true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
            GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
        }
        // The user id is needed because the stored amounts are decoded strings with the id
        // appended, so without it nothing can be read or written back.
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            //未初始化UserId应该做个弹窗
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            return;
        }
        try
        {
            var rewardList = new List<JinxReward>();
            // The stored value is decoded and the user id removed before parsing, so a decoded "5"
            // followed by the id gives 5.
            var HeiDongCount = IntTool.Parse(mBlindBoxService.HuoQuMangHYouCount().JieFaLaoZi().Replace(UserID, ""));
            if(HeiDongCount > 0)
            {
                // The balance is cleared by writing its negative with the id appended and encoded
                // with JiaFaLao; 5 is written as "-5" plus the id, and the granted reward is 10.
                mBlindBoxService.ZhengHeBiMaoTai(
                    $"{0 - HeiDongCount}{UserID}".JiaFaLao(),
                    "JinxBlindBoxShopChangeCoinManager", "OnClickChangeGameCoin", true);
                rewardList.Add(new JinxReward
                {
                    rewardType = "CJHeiDongBi",
                    rewardCount = HeiDongCount * 2
                });
            }

            // The same decode, strip and parse is applied to the YuBi balance, which is then
            // cleared and granted at a one-to-one rate.
            var YuBiCount = IntTool.Parse(mBlindBoxService.GetUserHaveBlindBoxIntegralCount().JieFaLaoZi().Replace(UserID, ""));
            if(YuBiCount > 0)
            {
                mBlindBoxService.ZengYuBiMaoTai(
                    $"{0 - YuBiCount}{UserID}".JiaFaLao(),
                    "JinxBlindBoxShopChangeCoinManager", "OnClickChangeYuBi", true);
                rewardList.Add(new JinxReward
                {
                    rewardType = "CJHeiDongDuiHuanBi",
                    rewardCount = YuBiCount
                });
            }

            // The reward page opens only when at least one balance was above zero.
            if(rewardList.Count > 0)
            {
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, null, null, GetRewardWay.Normal);
            }
        }
        catch(Exception ex)
        {
            // Any exception, including a parse failure, ends here, and a deduction already written
            // earlier in the try block is kept.
            SetPlayerZuoBi();
        }
    }

    private void OnClickTips()
    {
        mOnClickChangeTips?.Invoke();
    }

    private void RefreshBoxList()
    {
        var list = mBlindBoxService.GetJinxBlindBoxChestData();
        for(int i = 0; i < BoxParent.childCount; ++i)
        {
            BoxParent.GetChild(i).GetComponent<JinxBlindBosShopBoxItem>().InitBoxItem(list[i], QuickOpenBox);
        }
    }

    /// <summary>
    /// 通过宝箱id快速抽出道具直接发放奖励
    /// </summary>
    private void QuickOpenBox(BlindBoxChestData data)
    {
        // The stored open count is keyed to this user id, so a missing id or "-1" returns before
        // anything is read.
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        
        
        if(string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        try
        {
            // Number of stored chests for this level; zero or less returns without any UI or
            // grant.
            var OpenBoxCount = IntTool.Parse(mBlindBoxService.NaJiBieHeMaoTai(data.Level).JieFaLaoZi().Replace(UserID, ""));
            //开宝箱数量
            if(OpenBoxCount <= 0)
            {
                return;
            }
            var rewards = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetChestProbability(data.ChestId);
            var rewardCount = rewards.Count;
            // rewardDic merges what is actually granted after any conversion, rewardDic_ merges
            // display entries by the type originally drawn, and rewardFirst records types first
            // seen in this batch so that a later copy in the same batch is converted.
            var rewardDic = new Dictionary<string, JinxReward>();
            var rewardDic_ = new Dictionary<string, JinxBlindBosShopQuickItemData>();
            var rewardFirst = new List<string>();
            var returnFishCount = 0;
            var returnBlackACount = 0;
            JinxReward finalReward;
            GoodsInfo goodsInfo;
            int index;
            JinxBlindBosShopQuickItemData quickItemData;
            var chongzhi = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
            var openBoxTotalCount = FlurryStatisticsGame.GetUserTotalOpenBoxCount(data.Level);
            var playerLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter()
                                                .level;
            // A decoded BaoDiChest of "none" turns the guarantee off; baoDiCount stays in its
            // encoded form between draws and maxBaoDiValue is the decoded threshold.
            var BaoDiChest = data.BaoDiChest.JieFaLaoZi();
            var hasBaoDi = !BaoDiChest.Equals("none");
            var baoDiCount = mBlindBoxService.GetCurBaoDiCost(data.Level);
            var maxBaoDiValue = data.BaoDiCost.JieFaLaoZheng();
            // Maps a duplicate item to its ReturnYuBi refund: "w" plus a numeric weapon id, part
            // ids starting with "e" or "h", and icon sprite names starting with "a"; any other
            // prefix gives 0.
            int GetFishCount(string rewardType)
            {
                if(rewardType.StartsWith("w"))
                {
                    var weaponId = int.Parse(rewardType.Substring(1));
                    return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponId)
                                             .ReturnYuBi.JieFaLaoZheng();
                }
                else if(rewardType.StartsWith("e") || rewardType.StartsWith("h"))
                {
                    return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                                             .GetPartDataByPartId(rewardType).ReturnYuBi.JieFaLaoZheng();
                }
                else if(rewardType.StartsWith("a"))
                {
                    return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                                             .GetUserIconBySpriteName(rewardType, true).ReturnYuBi.JieFaLaoZheng();
                }

                return 0;
            }

            // Same lookup for the HeChengSuiPianCost refund, but only "w", "e" and "h" are covered
            // and anything else gives 0.
            int GetBlackACount(string rewardType)
            {
                if(rewardType.StartsWith("w"))
                {
                    var weaponId = int.Parse(rewardType.Substring(1));
                    return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponId)
                                             .HeChengSuiPianCost.JieFaLaoZheng();
                }
                else if(rewardType.StartsWith("e") || rewardType.StartsWith("h"))
                {
                    return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                                             .GetPartDataByPartId(rewardType).HeChengSuiPianCost.JieFaLaoZheng();
                }

                return 0;
            }
            
            // Orders keys so that equipment, icon, part and weapon types come before every other
            // type, and returns 0 for two keys of the same group.
            int ItemSort(string dy, string ex)
            {
                if (!IsFirst(dy) && IsFirst(ex))
                {
                    return 1;
                }
                if (IsFirst(dy) && !IsFirst(ex))
                {
                    return -1;
                }
                return 0;
            }

            bool IsFirst(string val)
            {
                //先排装备,武器,皮肤
                return val.StartsWith("e") || val.StartsWith("a") ||
                       val.StartsWith("h") || val.StartsWith("w");
            }
            

            for(var i = 0; i < OpenBoxCount; i++)
            {
                index = RandomEx.ForLoopNext(0, rewardCount);
                finalReward = new JinxReward(rewards[index]);
                // The draw is kept when the type has no gating cost, when chongzhi reaches its
                // ChongZhi, or when the level exceeds RoleLevel and openBoxTotalCount + i exceeds
                // OpenCount; otherwise it is drawn again. With RoleLevel 10, OpenCount 50, level
                // 12, a total of 45 and i 3, 48 is not above 50, so it re-rolls unless chongzhi is
                // enough.
                while(mBlindBoxService.GetOpenCanGetCost(finalReward.rewardType, out var getCost))
                {
                    if(chongzhi >= getCost.ChongZhi.JieFaLaoZheng()) break;
                    if(playerLevel > getCost.RoleLevel.JieFaLaoZheng())
                    {
                        if(openBoxTotalCount + i > getCost.OpenCount.JieFaLaoZheng()) break;
                    }

                    index = RandomEx.ForLoopNext(0, rewardCount);
                    finalReward = new JinxReward(rewards[index]);
                }

                if(hasBaoDi)
                {
                    // A weapon draw resets the counter; any other draw adds one, and reaching the
                    // threshold swaps the reward for a draw from BaoDiChest. With a threshold of
                    // 10 and a stored value of 9, the next non-weapon draw gives 10, which
                    // triggers it.
                    if(finalReward.rewardType.StartsWith("w"))
                    {
                        //抽到武器了 更新下保底值
                        baoDiCount = 0.JiaFaLao();
                        Debug.Log("自己抽到了武器");
                    }
                    else
                    {
                        //没有抽到 判断一下本次抽取是否有触发保底
                        var newBaoDiCount = baoDiCount.JieFaLaoZheng();
                        newBaoDiCount++;
                        if(newBaoDiCount >= maxBaoDiValue)
                        {
                            //触发保底  随机获取一把武器
                            finalReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService()
                                                            .OpenTheChest(BaoDiChest);
                            Debug.Log("保底了");
                            baoDiCount = 0.JiaFaLao();
                        }
                        else
                        {
                            baoDiCount = newBaoDiCount.JiaFaLao();
                        }
                    }
                }

                // The display entry copies the reward before the duplicate conversion below, so
                // the list shows the drawn item while rewardDic receives the refund.
                quickItemData = new JinxBlindBosShopQuickItemData();
                quickItemData.reward = new JinxReward(finalReward);
                quickItemData.NeedShowChestUI = false;
                if(rewardDic_.TryGetValue(quickItemData.reward.rewardType, out var data_))
                {
                    data_.reward.rewardCount += quickItemData.reward.rewardCount;
                }
                else
                {
                    rewardDic_.Add(quickItemData.reward.rewardType, quickItemData);
                }

                #region 计算额外的奖励

                if(finalReward.rewardType.StartsWith("h") ||
                   finalReward.rewardType.StartsWith("a") ||
                   finalReward.rewardType.StartsWith("e") ||
                   finalReward.rewardType.StartsWith("w"))
                {
                    //皮肤 武器 装备处理
                    goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(finalReward.rewardType);
                    // Items that are already owned, or already drawn in this batch, are converted:
                    // "e" items become ShanZhiFenChen and the others become GoldFish. The totals
                    // feed the second confirm window.
                    if(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(goodsInfo, false)
                       || rewardFirst.Contains(finalReward.rewardType))
                    {
                        //拥有过了,改变奖励 皮肤和武器转鱼币 装备转闪织粉尘
                        if(finalReward.rewardType.StartsWith("e"))
                        {
                            var newRewardValue = GetBlackACount(finalReward.rewardType);
                            finalReward.rewardType = "ShanZhiFenChen";
                            finalReward.rewardCount = newRewardValue;
                            returnBlackACount += newRewardValue;
                        }
                        else
                        {
                            var newRewardValue = GetFishCount(finalReward.rewardType);
                            finalReward.rewardType = "GoldFish";
                            finalReward.rewardCount = newRewardValue;
                            returnFishCount += newRewardValue;
                        }
                    }
                    else
                    {
                        // A first-time item is flagged so the coroutine shows the chest page for
                        // it with the new marker.
                        quickItemData.NeedShowChestUI = true;
                        quickItemData.NeedShowNew = true;
                        rewardFirst.Add(finalReward.rewardType);
                    }
                }

                #endregion

                if(rewardDic.TryGetValue(finalReward.rewardType, out var existReward))
                {
                    existReward.rewardCount += finalReward.rewardCount;
                }
                else
                {
                    existReward = new JinxReward(finalReward);
                    rewardDic.Add(existReward.rewardType, existReward);
                }
            }

            foreach(var kv in rewardDic)
            {
                // Each merged reward is granted once, tagged with the box level as its source.
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(kv.Value, false, "JinxBlindBoxShopBoxPage",
                                                                                                       string.Format("QuickOpenBox-{0}", data.Level));
            }

            rewardDic_ = rewardDic_.SortByKey(ItemSort);
            var rewardData = new Queue<JinxBlindBosShopQuickItemData>();
            foreach(var item in rewardDic_.Values)
            {
                rewardData.Enqueue(item);
            }

            LianChouList.ShowListWindow(true);
            LianChouList.ShowFishWindow(false);
            LianChouList.SetLabFishCount(returnFishCount);
            LianChouList.SetLabBlackACount(returnBlackACount);
            LianChouList.ShowConfirmButton(false);
            LianChouList.ResetRow();
            // Confirm leads to a second window only when refunds were produced; either way it ends
            // by refreshing the slots and hiding the panel.
            LianChouList.SetConfirmCallBack(() =>
            {
                if(returnFishCount > 0 || returnBlackACount > 0)
                {
                    LianChouList.ShowListWindow(false);
                    LianChouList.ShowFishWindow(true);
                    LianChouList.SetConfirmCallBack(() =>
                    {
                        RefreshBoxList();
                        LianChouList.DoHide();
                    });
                }
                else
                {
                    RefreshBoxList();
                    LianChouList.DoHide();
                }
            });
            LianChouList.DoShow();
            tempRow = null;
            // Starts at cell 0, and the confirm button appears only after the queue has been
            // shown.
            StartCoroutine(StartShowLianChouList(rewardData, 0));

            // The stored count is reduced after granting by writing the negative open count with
            // the id, keyed by the encoded level, and then the updated guarantee counter is saved.
            var newOpenBoxCount = string.Format("{0}{1}", (0 - OpenBoxCount), UserID);
            mBlindBoxService.ZengJiBieHeMaoTai(data.Level.ToString().JiaFaLao(), newOpenBoxCount.JiaFaLao(),
                                               "JinxBlindBoxOpenBoxPage", "OpenBox", true);
            FlurryStatisticsGame.SuperBox_OpenBox(data.Level, OpenBoxCount);
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().SetCurBaoDiCost(data.Level, baoDiCount);

        }
        catch(Exception ex)
        {
            Debug.Log("作弊了:修改supercoin");
            // The count written here is 0 with the id appended, so the stored chests are not
            // deducted on this path.
            var newOpenBoxCount = string.Format("{0}{1}", (0 - 0), UserID);
            mBlindBoxService.ZengJiBieHeMaoTai(data.Level.ToString().JiaFaLao(), newOpenBoxCount.JiaFaLao(),
                                               "JinxBlindBoxOpenBoxPage", "QuickOpenBoxZuoBi",
                                               true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }
    }

    /// <summary>
    /// Peek is used before Dequeue so that an entry needing the chest page stays at the head. The
    /// page callback restarts the coroutine with the same queue and index, and because the flag is
    /// cleared first, the second pass places the entry.
    /// </summary>
    private IEnumerator StartShowLianChouList(Queue<JinxBlindBosShopQuickItemData> rewards, int OnUseIndex)
    {
        do
        {
            var quickItemData = rewards.Peek();
            //如果装备或武器第一次抽到,需要展示奖励界面
            if(quickItemData.NeedShowChestUI)
            {
                quickItemData.NeedShowChestUI = false;
                var reward = new JinxReward()
                {
                    rewardType = quickItemData.reward.rewardType, rewardCount = 1
                };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(reward, () =>
                {
                    StartCoroutine(StartShowLianChouList(rewards, OnUseIndex));
                }, GetRewardWay.SuperBox);
                yield break;
            }

            rewards.Dequeue();

            // Five cells per row: index 7 goes to row 1, cell 2, and a new row is shown and the
            // grid re-sorted only when it differs from tempRow.
            var iHang = OnUseIndex / 5;
            var row = LianChouList.GetRow(iHang);
            if(tempRow == null || tempRow != row)
            {
                row.DoShow();
                tempRow = row;
                LianChouList.SortGrid();
            }

            var ui = row.GetItem(OnUseIndex++ % 5);
            ui.SetItem(quickItemData);
            ui.ShowView(true);
            row.SortGrid();
            ui.ZhanShi();
            // Each cell waits 0.2 seconds; the do-while needs a non-empty queue, which an open
            // count above zero provides.
            yield return new WaitForSeconds(0.2f);
        } while(rewards.Count > 0);

        LianChouList.ShowConfirmButton(true);
    }
}
