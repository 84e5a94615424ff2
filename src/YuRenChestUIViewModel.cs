/*
 * Runs the chest screen's single, ten and quick chest opening. Each path checks the coin balance
 * or free times with YuRenShopService, deducts the cost, and rolls chest IDs with GetYuRenChestID.
 * The IDs go to the chest playing page or, in quick mode, to the multi-row list. Every roll reads
 * and updates the streak and draw counters kept in the shop service, so each roll depends on the
 * ones before it. Quick mode rolls up to fifty chests, rolls and grants their rewards inside a
 * coroutine, then reveals them five per row. Callbacks set by the owning page receive free-chest
 * state, coin refresh and guide steps.
 */
using System.Collections.Generic;
using Cysharp.Text;
using BrireRel;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(YuRenChestUIView))]
public class YuRenChestUIViewModel : ViewModeBase<YuRenChestUIView>
{
    //宝箱UI部分
    private BindableProperty<bool> isFree = new BindableProperty<bool>();
    
    //连抽星星池部分
    [SerializeField]
    private YuRenLianChouList LianChouList;

    /// <summary>
    /// Starts true, so the ten-open entry goes through QuickOpenYuRenChest until OnClickQuick flips
    /// it.
    /// </summary>
    private BindableProperty<bool> mIsQuick = new BindableProperty<bool>(true);

    protected override void OnInite()
    {
        isFree.AddEvent(mUIView.SetOnceBtnState, -1, true);
        mIsQuick.AddEvent(OnChangeQuickState, -1, true);
        mUIView.SetOncePrice(YurenBoxFeiyong.JieFaLaoZheng());
        LianChouList.DoHide();
    }
    
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // Re-reads free times on every refresh, which also pushes the red point state to the page
        // callback.
        RefreshIsFree();
    }

    private System.Action<bool> mRefreshChestRedPoint;
    private System.Action mRefreshYuRenBiCount;
    /// <summary>
    /// Both callbacks are optional; RefreshIsFree and RefreshYuRenBiCount skip them while they are
    /// unset.
    /// </summary>
    public void SetChestPageCallback(System.Action<bool> refreshChestRedPoint, System.Action refreshYuRenBiCount)
    {
        mRefreshChestRedPoint = refreshChestRedPoint;
        mRefreshYuRenBiCount = refreshYuRenBiCount;
    }

    private System.Action mOnClickGuideChest;
    private System.Action mOnFinishGuideChest;
    /// <summary>
    /// Click is raised before a single chest is shown. Finish is raised from the chest page's
    /// callback, or straight away when the player can't pay, so a guide step ends on either path.
    /// </summary>
    public void SetChestPageGuideCallback(System.Action onClickGuideChest, System.Action onFinishGuideChest)
    {
        mOnClickGuideChest = onClickGuideChest;
        mOnFinishGuideChest = onFinishGuideChest;
    }

    private void RefreshIsFree()
    {
        isFree.Value = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetCanGetYuRenChestTimes().JieFaLaoZheng() > 0;
        mRefreshChestRedPoint?.Invoke(isFree.Value);
    }

    private void RefreshYuRenBiCount()
    {
        mRefreshYuRenBiCount?.Invoke();
    }
    
    // 10连抽入口
    private void Open10YuRenChest()
    {
        // Quick mode skips the fixed ten-chest roll and instead spends as many ten-chest batches
        // as the balance allows.
        if (mIsQuick.Value)
        {
            QuickOpenYuRenChest();
            return;
        }
        
        RealOpen10YuRenChest();
    }

    private void RealOpen10YuRenChest() {
        var yuRenCoin = Yuren10BoxFeiyong.JieFaLaoZheng();
        // Pays only when the balance covers the full cost, so a balance equal to the cost passes
        // and leaves zero; otherwise the not-enough popup opens.
        if (BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng() - yuRenCoin >= 0)
        {
            BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount((-yuRenCoin).JiaFaLao(),
                "JinxMarketYuRen", "Open10YuRenChest");
            FlurryStatisticsGame.YRCoin_Use_Way_OpenYRChest(yuRenCoin);
            List<string> ChestList = new List<string>();
            for (var i = 0; i < 10; i++)
            {
                // Rolls before counting, so each roll sees the draw count left by the earlier
                // rolls.
                ChestList.Add(GetYuRenChestID());
                
                SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenChouJiangCount();
            }
            // RefreshYuRenBiCount is passed as the chest page's callback, so the coin label
            // updates through that page.
            chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(ChestList, RefreshYuRenBiCount);
        }
        else
            ShowYuRenLibao();
    }

    // 开箱入口
    private void OpenYuRenChest() {
        var yuRenCoin = YurenBoxFeiyong.JieFaLaoZheng();
        var ownYuRenCoin = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
        var isFree = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetCanGetYuRenChestTimes().JieFaLaoZheng() > 0;
        // A free time lets the chest open even with too few coins, and it is spent instead of
        // coins.
        if (ownYuRenCoin - yuRenCoin >= 0 || isFree)
        {
            if (!isFree)
            {
                BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount((-yuRenCoin).JiaFaLao(), 
                    "JinxMarketYuRen", "OpenYuRenChest");
                FlurryStatisticsGame.YRCoin_Use_Way_OpenYRChest(yuRenCoin);
            }
            else
            {
                BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.AddCanGetYuRenChestTimes((-1).JiaFaLao());
                // Updates the bound button and the red point right after the free time is spent.
                RefreshIsFree();
            }
            List<string> ChestList = new List<string>();
            ChestList.Add(GetYuRenChestID());
            
            SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenChouJiangCount();
            
            mOnClickGuideChest?.Invoke();
            chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(ChestList, () =>
            {
                mOnFinishGuideChest?.Invoke();
                RefreshYuRenBiCount();
            });
        }
        else
        {
            mOnFinishGuideChest?.Invoke();
            ShowYuRenLibao();
        }
    }

    /// <summary>
    /// 快捷开箱按钮
    /// </summary>
    private void OnClickQuick()
    {
        mIsQuick.Value = !mIsQuick.Value;
    }

    /// <summary>
    /// The one-chest cost of 600 and the ten-chest cost of 5400 are passed through JiaFaLao and
    /// read back with JieFaLaoZheng at each use.
    /// </summary>
    private string YurenBoxFeiyong = (600).JiaFaLao();
    private string Yuren10BoxFeiyong = (5400).JiaFaLao();

    /// <summary>
    /// Rolls one chest ID from a draw of 1..1000, using bands that widen with the streak counter
    /// kept in the shop service. Every result resets the streak except YR001, which adds one to it.
    /// </summary>
    private string GetYuRenChestID()
    {
        // Example: a streak of 4 gives RealRate 120 and Highrate 15*4+120+100 = 280. A draw of 25
        // hits the first band, 100 the second, 250 the third, and 500 the last, which raises the
        // streak to 5. RealRate is capped at 200 but Highrate is not, so from a streak of 47
        // (Highrate 1005) the last branch can't be reached.
        var RealRate = 100 +5 *BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenLianXuXiaoJiang();
        if (RealRate>200)
        {
            RealRate = 200;
        }

        var Highrate = 15*BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenLianXuXiaoJiang() + RealRate + 100;
        
        var index = Random.Range(1, 1001);
        var dianJuan = 30;
        
        if (index <= dianJuan)
        {
            // Until the draw count reaches 20, a roll in the lowest band still gives YR001.
            if (BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenChouJiangCount()<20)
            {
                addLianXuXiaoJiang1ci();
                return "YR001";   
            }
            else
            {
                SingleTon<YuRenShopService>.ShareSingleTon.SetYuRenLianXuXiaoJiangCount(0);
                return "YR004";   
            }
            
        }

        if (index <= RealRate)
        {
            // The YR001 result here applies only when at least one of the three character flags is
            // false and fewer than 10 draws are counted; otherwise the roll gives YR003.
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter()
                .isInfinitePower || !JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .GetDefaultCharacter().IsINNoADsInFreecoin || !JinxServiceFactory.SharedJinxServiceFactory()
                .GetJinxRoleService()
                .GetDefaultCharacter().IsINNoADsRebirth)
            {
                if (BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenChouJiangCount() < 10)
                {
                    addLianXuXiaoJiang1ci();
                    return "YR001";
                }
            }
            SingleTon<YuRenShopService>.ShareSingleTon.SetYuRenLianXuXiaoJiangCount(0);
            return "YR003";
        }

        if (index>RealRate&&index<=Highrate)
        {
            SingleTon<YuRenShopService>.ShareSingleTon.SetYuRenLianXuXiaoJiangCount(0);
            return "YR002";
        }
        
        addLianXuXiaoJiang1ci();
        return "YR001";
    }
    
    
    
    /// <summary>
    /// Adds one to the streak kept in the shop service, which widens the next roll's bands.
    /// </summary>
    private void addLianXuXiaoJiang1ci()
    {
        var a = SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenLianXuXiaoJiang();
        SingleTon<YuRenShopService>.ShareSingleTon.SetYuRenLianXuXiaoJiangCount(a+1);
    }
    
    private void ShowYuRenLibao()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_NeedMoreeYuRen_Tips");
    }
    //切换快捷开启状态
    private void OnChangeQuickState(bool isQuick)
    {
        mUIView.SetQuickState(isQuick);
        var ownYuRenCoin = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
        RefreshQuickOpenBtn(ownYuRenCoin, isQuick);
    }

    /// <summary>
    /// Shows the ten-open button's chest count and price. In quick mode the batch count is the
    /// balance divided by the ten-chest cost, clamped to 1..5. With that cost read as 5400, 12000
    /// owned gives 2 batches (20 chests for 10800), and 40000 owned is capped at 5 (50 chests for
    /// 27000).
    /// </summary>
    private void RefreshQuickOpenBtn(int OwnYuren, bool isQuick)
    {
        var yuRenCoin = Yuren10BoxFeiyong.JieFaLaoZheng();
        var amount = 10;
        if (isQuick)
        {
            // The lower clamp keeps the button at one batch even when the balance is short.
            var times = Mathf.Clamp(OwnYuren / yuRenCoin, 1, 5);
            yuRenCoin = yuRenCoin * times;
            amount = amount * times;
        }

        mUIView.Set10BtnName(amount);
        mUIView.Set10ChestPrice(yuRenCoin);
    }

    /// <summary>
    /// Only the quick layout depends on the balance, so the normal layout needs no update here.
    /// </summary>
    public void OnBuyYuRenCoinSuccess(int OwnYuren)
    {
        if (mIsQuick.Value)
        {
            RefreshQuickOpenBtn(OwnYuren, true);
        }
    }

    private void QuickOpenYuRenChest()
    {
        var yuRenCoin = Yuren10BoxFeiyong.JieFaLaoZheng();
        var ownYuRenCoin = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
        if (ownYuRenCoin - yuRenCoin >= 0)
        {
            var amount = 10;
            // Uses the same batch formula as RefreshQuickOpenBtn, so the charge matches the price
            // shown.
            var times = Mathf.Clamp(ownYuRenCoin / yuRenCoin, 1, 5);
            yuRenCoin = yuRenCoin * times;
            amount = amount * times;

            BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount((-yuRenCoin).JiaFaLao(),
                "YuRenChestUIViewModel", "QuickOpenYuRenChest");
            FlurryStatisticsGame.YRCoin_Use_Way_OpenYRChest(yuRenCoin);
            var allChests = GetQuickOpenChests(amount);
            // JuhuaShow here is paired with JuhuaHide in RealShowLianChouList, which runs once the
            // coroutine finishes.
            JinxCommonPopup.JuhuaShow();
            StartCoroutine(GetQuickOpenRewardDatas(allChests, RealShowLianChouList));
        }
        else
            ShowYuRenLibao();
    }

    private void RealShowLianChouList(Queue<YuRenQuickItemData> queue, int returnCoinCount)
    {
        JinxCommonPopup.JuhuaHide();
        ShowLianChouList(queue, returnCoinCount);
        RefreshYuRenBiCount();
        // Recomputes the quick button from the new, lower balance.
        OnChangeQuickState(true);
    }


    /// <summary>
    /// Rolls openCount chest IDs and counts them per ID, so rolls of YR001, YR002, YR001 give
    /// {YR001: 2, YR002: 1}. The draw counter is raised after each roll, as in the ten-open path.
    /// </summary>
    private Dictionary<string, int> GetQuickOpenChests(int openCount)
    {
        var allChests = new Dictionary<string, int>();
        for (var i = 0; i < openCount; i++)
        {
            //去算具体开箱。
            string id = GetYuRenChestID();
            if (!allChests.TryAdd(id, 1))
            {
                allChests[id]++;
            }
            BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenChouJiangCount();
        }
        return allChests;
    }

    /// <summary>
    /// For each rolled chest, picks one entry of that chest's probability list with
    /// RandomEx.ForLoopNext and merges counts per reward type twice: once for display and once for
    /// granting. Types starting with h, a, e or w are big rewards. A big reward that isYYHaoinfo
    /// matches, or a repeat within this batch, goes through ChangeToReturnXinPian and adds its
    /// count to returnCoinCount. The first new one is flagged for its own chest page. Each draw and
    /// each grant yields a frame.
    /// </summary>
    private System.Collections.IEnumerator GetQuickOpenRewardDatas(Dictionary<string, int> ChestList,
        System.Action<Queue<YuRenQuickItemData>,int> onComplete)
    {
        Dictionary<string, JinxReward> finalRewards = new Dictionary<string, JinxReward>();

        Dictionary<string, YuRenQuickItemData> uiShowReward = new Dictionary<string, YuRenQuickItemData>();

        var returnCoinCount = 0;
        
        List<string> SingleReward = new List<string>();
        foreach (var chest in ChestList)
        {
            var probability = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetChestProbability(chest.Key);
            var probabilityCount = probability.Count;
            for (int i = 0; i < chest.Value; i++)
            {
                var index = RandomEx.ForLoopNext(0, probabilityCount);
                var item = probability[index];
                var tempReward = new JinxReward(item);
                YuRenQuickItemData uiItem = new YuRenQuickItemData();
                // The display copy is taken before any conversion, so the list shows the drawn
                // item even when finalRewards receives the converted one.
                uiItem.reward = new JinxReward(tempReward);
                uiItem.NeedShowChestUI = false;
                uiItem.IsBigReward = false;
                
                // When the type is already in the display map, only its count grows and this
                // uiItem is not added.
                if (uiShowReward.TryGetValue(uiItem.reward.rewardType, out var shownItem))
                {
                    shownItem.reward.rewardCount += uiItem.reward.rewardCount;
                }
                else
                {
                    uiShowReward.Add(uiItem.reward.rewardType, uiItem);
                }
                
                if (tempReward.rewardType.StartsWith("h") || tempReward.rewardType.StartsWith("a") || tempReward.rewardType.StartsWith("e") ||
                    tempReward.rewardType.StartsWith("w"))
                {
                    var goodsData =
                        SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(tempReward.rewardType);
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                            .isYYHaoinfo(goodsData) || SingleReward.Contains(tempReward.rewardType))
                    {
                        ChangeToReturnXinPian(tempReward);
                        
                        returnCoinCount += tempReward.rewardCount;
                    }
                    else
                    {
                        uiItem.NeedShowChestUI = true;
                        uiItem.NeedShowNew = true;
                        // Recorded so that a second copy within this same batch is converted
                        // instead of shown again.
                        SingleReward.Add(tempReward.rewardType);
                    }
                    uiItem.IsBigReward = true;
                }
                
                if (finalRewards.TryGetValue(tempReward.rewardType, out var finalReward))
                {
                    finalReward.rewardCount += tempReward.rewardCount;
                }
                else
                {
                    finalReward = new JinxReward(tempReward);
                    finalRewards.Add(finalReward.rewardType, finalReward);
                }

                yield return null;
            }
        }

        foreach (var item in finalRewards)
        {
            // Grants happen only after all rolls are done, one merged reward per type.
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(item.Value, false, "YuRenChestUIViewModel", "QuickOpenYuRenChest");
            yield return null;
        }
        
        // RewardItemSort ranks h, a, e and w types ahead of all others and treats the rest as
        // equal.
        uiShowReward = uiShowReward.SortByKey(RewardItemSort);
        var tempQueue = new Queue<YuRenQuickItemData>();
        foreach (var item in uiShowReward.Values)
        {
            tempQueue.Enqueue(item);
        }

        onComplete?.Invoke(tempQueue, returnCoinCount);
    }

    private int RewardItemSort(string x, string y)
    {
        bool IsFirst(string val) => val.StartsWith("e") || val.StartsWith("a") || val.StartsWith("h") ||
                                    val.StartsWith("w");
        if (!IsFirst(x) && IsFirst(y)) return 1;
        if (IsFirst(x) && !IsFirst(y)) return -1;
        return 0;
    }

    /// <summary>
    /// Rewrites a w or h reward in place as type q000, with its count taken from the matching
    /// data's ReturnXinPian. A w id has every w removed before IntTool.Parse, and an h id is looked
    /// up whole. Any other type is only logged and left unchanged.
    /// </summary>
    internal static void ChangeToReturnXinPian(JinxReward tempReward)
    {
        //武器
        if (tempReward.rewardType.StartsWith("w"))
        {
            var id = IntTool.Parse(tempReward.rewardType.Replace("w", ""));
            var data = JinxServiceFactory.SharedJinxServiceFactory()
                .GetZuoLuoDataService()
                .GetZuoLuoData(id);
            tempReward.rewardType = "q000";
            tempReward.rewardCount = data.ReturnXinPian.JieFaLaoZheng();
        }
        //防具
        else if (tempReward.rewardType.StartsWith("h"))
        {
            var data = JinxServiceFactory.SharedJinxServiceFactory()
                .GetShanZhiDataService().GetPartDataByPartId(tempReward.rewardType);
            tempReward.rewardType = "q000";
            tempReward.rewardCount = data.ReturnXinPian.JieFaLaoZheng();
        }
        else
        {
            Debug.Log("抽到了什么奇怪的东西==="+tempReward.rewardType);
        }
    }

    private void ShowLianChouList(Queue<YuRenQuickItemData> queue, int returnCoinCount)
    {
        LianChouList.SetWindowState(true);
        LianChouList.SetLabCoinCount(returnCoinCount);
        LianChouList.ShowConfirmButton(false);
        LianChouList.ResetRow();
        // When coins were returned, the first confirm press only calls SetWindowState(false) and
        // rebinds confirm to hide, so closing takes two presses. Without returned coins, one press
        // hides the list.
        LianChouList.SetConfirmCallBack(() =>
        {
            if (returnCoinCount > 0)
            {
                LianChouList.SetWindowState(false); 
                LianChouList.SetConfirmCallBack(() =>
                {
                    LianChouList.DoHide();
                });
            }
            else
                LianChouList.DoHide();
        });
        LianChouList.DoShow();
        // Cleared so that the first item always shows and sorts its row.
        tempRow = null;
        StartCoroutine(StartShowLianChouList(queue, 0));
    }

    private YuRenLianChouItemRow tempRow;
    /// <summary>
    /// Reveals queued items one every 0.2 seconds, five per row, so OnUseIndex 7 goes to row 1,
    /// slot 2. The do-while peeks before checking the count, so the queue must hold at least one
    /// item or Queue.Peek throws. An item flagged for the chest page stays queued with its flag
    /// cleared. The coroutine then stops and restarts from the page's callback with the same index,
    /// and that item is dequeued and placed.
    /// </summary>
    private System.Collections.IEnumerator StartShowLianChouList(Queue<YuRenQuickItemData> rewards, int OnUseIndex)
    {
        do
        {
            var item = rewards.Peek();
            if (item.NeedShowChestUI)
            {
                item.NeedShowChestUI = false;
                var tempReward = new JinxReward
                {
                    rewardType = item.reward.rewardType,
                    rewardCount = 1
                };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(tempReward, () =>
                {
                    StartCoroutine(StartShowLianChouList(rewards, OnUseIndex));
                },GetRewardWay.SuperBox);
                yield break;
            }
            else
            {
                rewards.Dequeue();
            }
            
            var row = LianChouList.GetRow(OnUseIndex / 5);
            if (tempRow == null || tempRow != row)
            {
                row.DoShow();
                tempRow = row;
                LianChouList.SortGrid();
            }

            var itemModel = row.GetItem(OnUseIndex++ % 5);
            itemModel.SetItem(item);
            itemModel.ShowView();
            row.SortGrid();

            itemModel.ZhanShi();
            

            yield return new WaitForSeconds(0.2f);
        } while (rewards.Count > 0);
        // The confirm button appears only after the last item is placed.
        LianChouList.ShowConfirmButton(true);
    }
}

/// <summary>
/// One entry of the quick-open list: the merged reward plus flags for a separate chest page, the
/// new mark and big-reward status.
/// </summary>
public class YuRenQuickItemData
{
    public JinxReward reward = null;
    public bool NeedShowChestUI = false;
    public bool NeedShowNew = false;
    public bool  IsBigReward = false;
}
