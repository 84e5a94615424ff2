/*
 *宝箱商店的宝箱菜单
 */

using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Newtonsoft.Json.Linq;
using BrireRel;

/// <summary>
/// Shop page that binds each chest slot under BoxParent to the blind-box service's chest list,
/// chooses between the small and big push buttons from the decoded coin balance, spends coins on a
/// push with an optional quick multiplier, and runs a quick multi-open of one chest level with pity
/// (BaoDi) counting and a staged reveal list.
/// </summary>
public class JinxBlindBoxShopBoxPage : MonoBehaviour {
    [SerializeField]
    private Transform BoxParent;
    [SerializeField]
    private UILabel LabGetFishCount;
    [SerializeField]
    private GameObject GobjButtonModel;
    [SerializeField]
    private GameObject GobjGuidePush;
    [SerializeField]
    private GameObject GetFishWindow;
    [SerializeField]
    private GameObject GobjPushGuidePoint;
    [SerializeField]
    private UISlider sliBaodi;
    [SerializeField]
    private UILabel labBaodi;
    /// <summary>
    /// DoInit subscribes GobjGuidePush's active state to this value, and ShowPushTipShouZhi is its
    /// only writer.
    /// </summary>
    BindableProperty<bool> NeedShowNotBoxPushGuide = new BindableProperty<bool>(true);
    [SerializeField]
    private JinxBlindBosShopLianChouList LianChouList;
    [SerializeField]
    private JinxBlindBoxOpenBoxPage GobjOpenBoxPage;
    [SerializeField]
    private BlindBoxSmallPushBtnUIViewModel SmallPushBtn;
    [SerializeField]
    private BlindBoxBigPushBtnUIViewModel BigPushBtn;

    /// <summary>
    /// Set by InitBigPushStatus, ChooseBigPush or ChooseSmallPush; DelayforPushEffect reads its
    /// OpenBoxType, so one of these must have run before Push is pressed, or that read meets a
    /// null.
    /// </summary>
    private IBlindBoxPushBtnUIViewModel curChooseBtn;

    public JinxBlindBoxShopManager ShopManager;
    /// <summary>
    /// Resolved from the service factory on every access, not cached, so each read goes through
    /// SharedJinxServiceFactory.
    /// </summary>
    BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
    IList<BlindBoxChestData> GetJinxBlindBoxChestData => mBlindBoxService.GetJinxBlindBoxChestData();

    BlindBoxShopOpenBoxData GetJinxBlindBoxShopOpenBoxData(OpenBoxType CurType)
    {
       return mBlindBoxService.GetJinxBlindBoxShopOpenBoxData(CurType);
    }


    /// <summary>
    /// Returns the stored, encoded balance string; every caller decodes it with JieFaLaoZi and
    /// strips the user ID before parsing it as an int.
    /// </summary>
    string UserHaveGameCoinCount => mBlindBoxService.HuoQuMangHYouCount();

    /// <summary>
    /// Static, so the quick-open toggle is shared by all instances and persists across DoShow
    /// calls; ChooseQuick flips it and DelayforPushEffect reads it only for big pushes.
    /// </summary>
    public static bool isOpenQuick;
    //临时为了快速抽出箱子
    JinxBlindBosShopLianChouItemRow tempRow;
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    /// <summary>
    /// Call once before DoShow: it binds the guide-finger handler and runs Inite on both buttons,
    /// which ShowView in DoShow relies on.
    /// </summary>
    public void DoInit(JinxBlindBoxShopManager jinxBlindBoxShopManager){
        ShopManager = jinxBlindBoxShopManager;
        NeedShowNotBoxPushGuide.AddEvent((show) => BrireRel.UIViewEx.SetActiveEx(GobjGuidePush, show));
        SmallPushBtn.Inite();
        BigPushBtn.Inite();
        // Picks the initially chosen button from the current balance, so curChooseBtn is set
        // before any push.
        InitBigPushStatus();
    }

    /// <summary>
    /// Resets the page to its plain chest-list state each time it is shown: overlays hidden, slots
    /// rebound, pity bar redrawn, guide finger and push guide point off.
    /// </summary>
    public void DoShow(){
        SmallPushBtn.ShowView();
        BigPushBtn.ShowView();
        LianChouList.DoHide();
        GobjOpenBoxPage.SetActiveEx(false);
        GetFishWindow.SetActive(false);
        RefreshBoxList();
        RefreshBaodi();
        ShowPushTipShouZhi(false);
        GobjPushGuidePoint.SetActive(false);
    }


   void InitBigPushStatus()
    {
        var isChet = false;
       // The callback runs when the big cost fails to decode; it only sets the flag, and the
       // return below leaves both buttons and curChooseBtn untouched.
       var BigPushNeedCount = GanSiNiGeSB.DecrypToInt(GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Big).OpenCost, () =>
       {
        GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===DoShow===" + GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Big).OpenCost);
            isChet = true;
        });
        if (isChet) return;

        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An ID of "-1" is treated the same as a missing one, because the balance string cannot be
        // decoded without stripping the ID.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            return;
        }
        try
        {
            // The comparison is inclusive: a balance of 100 against a big cost of 100 chooses Big,
            // while 99 chooses Small.
            var isBigPush = IntTool.Parse(UserHaveGameCoinCount.JieFaLaoZi().Replace(UserID, "")) >= BigPushNeedCount;
            SmallPushBtn.SetOnChoose(!isBigPush);
            BigPushBtn.SetOnChoose(isBigPush);
            curChooseBtn = isBigPush ? BigPushBtn : SmallPushBtn;
        }
        catch (System.Exception e)
        {
            // Reached when the decoded balance fails to parse; an encoded zero amount built as "0"
            // plus the user ID goes to ZhengHeBiMaoTai, user data is saved, and ShowYouCHEATme is
            // called.
            Debug.Log("作弊了:修改supercoin");
            var yy = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(yy, "JinxBlindBoxShopBoxPage", "RefreshBigPushZuoBi");
            JinxHttpClien.SharedJinxHttpClien().SaveUserData();
            GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
        }
    }

    /// <summary>
    /// Child i is paired with chest data entry i, so the service list must hold at least as many
    /// entries as BoxParent has children; each slot gets GoOpenBoxPage as its click callback.
    /// </summary>
    void RefreshBoxList(){
        for (int i=0;i<BoxParent.childCount;i++){
            BoxParent.GetChild(i).GetComponent<JinxBlindBosShopBoxItem>().InitBoxItem(GetJinxBlindBoxChestData[i],GoOpenBoxPage);
        }
    }

    //推状态改了
    void BoxNotEnoughCallBack()
    {
        // When the coin balance covers at least the small cost, this selects the costliest
        // affordable button, shows the not-enough tip and the guide finger; otherwise it opens the
        // shop's coin-shortage window.
        var isChet = false;
        var SmallPushNeedCount = GanSiNiGeSB.DecrypToInt(GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Small).OpenCost, () =>
        {
        GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===BoxNotEnoughCallBack===" + GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Small).OpenCost);
        isChet = true;
        });
        if (isChet) return;

        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            return;
        }
        try
        {
            var haveGameCoinCount = IntTool.Parse(UserHaveGameCoinCount.JieFaLaoZi().Replace(UserID, ""));
            // Example: small cost 10, big cost 100, balance 50 selects Small and shows the tip;
            // balance 5 goes to the else branch instead.
            if (haveGameCoinCount >= SmallPushNeedCount){
                var BigPushNeedCount = GanSiNiGeSB.DecrypToInt(GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Big).OpenCost, () =>
                {   
                GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===BoxNotEnoughCallBack===" + GetJinxBlindBoxShopOpenBoxData(OpenBoxType.Big).OpenCost);
                    isChet = true;
                    });
                // The flag is shared with the first decode, so a failed big-cost decode also exits
                // before any button changes or popup.
                if (isChet) return;
                if (haveGameCoinCount >= BigPushNeedCount) ChooseBigPush();
                else ChooseSmallPush();

                var tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_Tips_BlindBox_NotEnough");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips);
                ShowPushTipShouZhi(true);
            }
            else
            {
                ShopManager.ShowGameCoinNotEnoughWindow();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("作弊了:修改supercoin");
            var yy = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(yy, "JinxBlindBoxShopBoxPage", "BoxNotEnoughCallBackZuoBi");
            JinxHttpClien.SharedJinxHttpClien().SaveUserData();
            GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
        }

        


    }

    /// <summary>
    /// Handed to the open-box page as its chest-close callback, so slots are rebound after a chest
    /// UI closes.
    /// </summary>
    void RefreshCallBack(){
        RefreshBoxList();
    }
    void ChooseBigPush(){
        BigPushBtn.SetOnChoose(true);
        SmallPushBtn.SetOnChoose(false);

        curChooseBtn = BigPushBtn;
    }

    void ChooseSmallPush(){
        BigPushBtn.SetOnChoose(false);
        SmallPushBtn.SetOnChoose(true);
    
        curChooseBtn = SmallPushBtn;
    }

    /// <summary>
    /// Only the big button is told about the new state, since the multiplier in DelayforPushEffect
    /// applies to big pushes alone.
    /// </summary>
    void ChooseQuick()
    {
        isOpenQuick = !isOpenQuick;
        BigPushBtn.SetIsQuickOpen(isOpenQuick);
    }


    /// <summary>
    /// Starting and stopping the coroutine by its method name means a second press cancels a
    /// pending push before starting a new one instead of running two in parallel.
    /// </summary>
    void Push()
    {
        var key = "DelayforPushEffect";
        StopCoroutine(key);
        StartCoroutine(key);
        ShowPushTipShouZhi(false);
    }

    IEnumerator DelayforPushEffect(){

        var openBoxData = GetJinxBlindBoxShopOpenBoxData(curChooseBtn.OpenBoxType);
        
        // Unlike the other decode calls, no failure callback is passed here.
        int OpenCount = BrireRel.GanSiNiGeSB.DecrypToInt(openBoxData.OpenCost);
        int OpenFishCount = BrireRel.GanSiNiGeSB.DecrypToInt(openBoxData.FishCount);

        
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            yield break;
        }

        var totalBuyGameCoinCount = IntTool.Parse(UserHaveGameCoinCount.JieFaLaoZi().Replace(UserID, ""));
        int multiplying = 1;
        // Quick mode on a big push buys as many pushes as the balance covers, clamped to 1..30;
        // e.g. balance 250 and cost 20 give 12, balance 1000 gives 50 which clamps to 30, and
        // balance 15 gives 0 which clamps to 1.
        if ((int)curChooseBtn.OpenBoxType == (int)OpenBoxType.Big && isOpenQuick)
        {
            multiplying = Mathf.Clamp(totalBuyGameCoinCount / OpenCount, 1, 30);
        }
        

        // The cost is scaled before the balance check, so the check covers every push in the
        // batch.
        OpenCount *= multiplying;

        if (totalBuyGameCoinCount < OpenCount)
        {
            ShopManager.ShowGameCoinNotEnoughWindow();
            // During the guide, a shortage also hides the guide point and ends the guide so the
            // tutorial does not stall.
            if(ShopManager.IsInGuide)
            {
                GobjPushGuidePoint.SetActive(false);
                ShopManager.ShowGuideEnd();
            }
            yield break;
        }
        mAudioService.PlayYuYin("SFX_BINGO",1f);
        mAudioService.PlaytAudio("SFX_Checkbox_Open", 1f, false);
        mAudioService.PlaytAudio("SFX_ExpUp", 1f, false);//buy btn bright
        GobjButtonModel.GetComponent<Animation>().Stop("MangHeButton_idel");
        GobjButtonModel.GetComponent<Animation>().Play("MangHebutton_Bomb");
        // Button input stays frozen through the 0.8 second bomb animation and is released at the
        // end of the coroutine, after the rewards are applied.
        MyButton.isFreeze = true;
        if(ShopManager.IsInGuide)
        {
            GobjPushGuidePoint.SetActive(false);
        }
        yield return new WaitForSeconds(0.8f);
        // The fish reward uses the same multiplier as the cost, e.g. 12 pushes of 5 fish give 60.
        OpenFishCount *= multiplying;

        // Both amounts are formatted as the number followed by the user ID before JiaFaLao, the
        // same shape that the balance decode strips; the cost is written as a negative number.
        string val1 = FaLaoHuHang.JiaFaLao($"{OpenFishCount}{UserID}");
        string val2 = FaLaoHuHang.JiaFaLao($"{-OpenCount}{UserID}");

        // The cost goes through ZhengHeBiMaoTai and the fish through ZengYuBiMaoTai, with this
        // class and method name as the last two arguments.
        JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(val2, "JinxBlindBoxShopBoxPage", "DelayforPushEffect");
        JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZengYuBiMaoTai(val1, "JinxBlindBoxShopBoxPage", "DelayforPushEffect");
        LabGetFishCount.text = "+ " + OpenFishCount;

        FlurryStatisticsGame.SuperCoin_UseWay_SuperBox(OpenCount,"pushbox");
        FlurryStatisticsGame.GoldFish_GetWay_SuperBox(OpenFishCount,"pushbox");
       

        // ShowGetFishWindow is passed as the callback for when the shop manager's open page ends.
        ShopManager.ShowBoxListPageFromOpenPage(openBoxData,multiplying, ShowGetFishWindow);
        
        ShowPushGuide();
        curChooseBtn.RefreshBtn();
        MyButton.isFreeze = false;
    }

    /// <summary>
    /// Callbacks are rewired on every open, before InitPage and ShowPage, so the open-box page
    /// always reports back to this instance.
    /// </summary>
    void GoOpenBoxPage(BlindBoxChestData data)
    {
        GobjButtonModel.GetComponent<Animation>().Stop("MangHeButton_idel");
        GobjOpenBoxPage.SetCloseChestUiCallBack(RefreshCallBack);
        GobjOpenBoxPage.SetClosePageCallBack(PlayPushButtonAnimation);
        GobjOpenBoxPage.SetOnQuickOpenBox(QuickOpenBox);
        GobjOpenBoxPage.InitPage(this);
        GobjOpenBoxPage.ShowPage(data);
        GobjOpenBoxPage.SetActiveEx(true);
        ShowPushTipShouZhi(false);
    }

    /// <summary>
    /// Decodes how many boxes of data.Level the user holds, draws 10 to 50 rewards from the chest's
    /// table with rerolls and pity replacement, converts duplicate or already-matched items into
    /// currency, grants the merged rewards, deducts the opened count and then reveals items row by
    /// row.
    /// </summary>
    void QuickOpenBox(BlindBoxChestData data)
    {
    
        #region
        // Maps a reward type to its fish refund by prefix: "w" plus a numeric id looks up ZuoLuo
        // data, "e" or "h" look up part data, "a" looks up the user icon, and any other prefix
        // gives 0; a non-numeric id after "w" makes int.Parse throw.
        int GetFishCount(string rewardType)
        {
            if(rewardType.StartsWith("w"))
            {
                var id = int.Parse(rewardType.Substring(1));
                return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).ReturnYuBi.JieFaLaoZheng();
            }
            else if (rewardType.StartsWith("e") || rewardType.StartsWith("h"))
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType).ReturnYuBi.JieFaLaoZheng();
            }
            else if (rewardType.StartsWith("a"))
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(rewardType, true).ReturnYuBi.JieFaLaoZheng();
            }
            return 0;
        }

        // Same prefix dispatch as GetFishCount but reads HeChengSuiPianCost; "a" and all other
        // prefixes give 0.
        int GetBlackACount(string rewardType)
        {
            if (rewardType.StartsWith("w"))
            {
                var id = int.Parse(rewardType.Substring(1));
                return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).HeChengSuiPianCost.JieFaLaoZheng();
            }
            else if (rewardType.StartsWith("e") || rewardType.StartsWith("h"))
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType).HeChengSuiPianCost.JieFaLaoZheng();
            }
            return 0;
        }


        // Comparison for sorting the reveal list: keys starting with e, a, h or w come before all
        // others, and keys within each group compare equal.
        int ItemSort(string ex,string fb)
        {
            var exIsFirst = IsFirst(ex);
            var fbIsFirst = IsFirst(fb);
            if(!exIsFirst && fbIsFirst) return 1;//x小于y
            if(exIsFirst && !fbIsFirst) return -1;//x大于y

            return 0;//xy相等
        }

        bool IsFirst(string val)
        {
            return val.StartsWith("e") || val.StartsWith("a") || val.StartsWith("h") || val.StartsWith("w");
        }
        #endregion------------------------------------------------------------------------------------
        // Unlike the other methods, an invalid ID here only logs, with no popup.
        var UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        // Separates a failed parse of the stored box count, which takes the catch's reset path,
        // from later failures, which are only logged.
        bool countParsed = false;
        try
        {
            int returnFishCount = 0;
            int returnBlackACount = 0;
            // The per-level count is stored encoded with the user ID appended, and is decoded the
            // same way as the coin balance.
            int CurOpenCount = IntTool.Parse(mBlindBoxService.NaJiBieHeMaoTai(data.Level).JieFaLaoZi().Replace(UserID, ""));
            countParsed = true;
            // Opens between 10 and 50 boxes; e.g. holding 7 gives OpenCount 10, so the next check
            // returns without opening, holding 35 opens 35, and holding 80 opens 50.
            int OpenCount = Mathf.Clamp(CurOpenCount, 10, 50);
            if (CurOpenCount < OpenCount) return;
            IList<JinxReward> rewards = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetChestProbability(data.ChestId);
            int rewardsCount = rewards.Count;
            Dictionary<string, JinxReward> collectReward = new Dictionary<string, JinxReward>();
            JinxReward finalReward = null;
            List<string> ItemNames = new List<string>();
            Dictionary<string, JinxBlindBosShopQuickItemData> Items = new Dictionary<string, JinxBlindBosShopQuickItemData>();
            var userRecharge = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
            var OpenBoxFlag = FlurryStatisticsGame.GetUserTotalOpenBoxCount(data.Level);
            var userLevel = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;

            JinxBlindBosShopQuickItemData item;
            int index = 0;
            GoodsInfo goodsInfo;
            var BaoDiChest = data.BaoDiChest.JieFaLaoZi();
            var NeedBaoDis = BaoDiChest.Equals("none") == false;

            var baoDiCount = mBlindBoxService.GetCurBaoDiCost(data.Level);
            var maxBaoDiValue = data.BaoDiCost.JieFaLaoZheng();

            // Each pass is one box: draw, reroll if gated, apply pity, then record the item for
            // display and the reward for granting.
            for (int j = 0; j < OpenCount; j++)
            {
                index = RandomEx.ForLoopNext(0, rewardsCount);
                finalReward = new JinxReward(rewards[index]);

                // Keeps redrawing while the drawn type has an open-cost gate, unless the user's
                // recharge total reaches the gate's ChongZhi or the user is above RoleLevel and
                // total opens so far (OpenBoxFlag plus j) exceed its OpenCount.
                while (mBlindBoxService.GetOpenCanGetCost(finalReward.rewardType, out var openCanGetCost))
                {
                    if(userRecharge >= openCanGetCost.ChongZhi.JieFaLaoZheng()) break;
                    if(userLevel > openCanGetCost.RoleLevel.JieFaLaoZheng() && OpenBoxFlag + j > openCanGetCost.OpenCount.JieFaLaoZheng()) break;
                    index = RandomEx.ForLoopNext(0, rewardsCount);
                    finalReward = new JinxReward(rewards[index]);
                }

                // Pity counting is skipped entirely when BaoDiChest decodes to "none".
                if(NeedBaoDis)
                {
                    if(finalReward.rewardType.StartsWith("w"))
                    {
                        baoDiCount = FaLaoHuHang.JiaFaLao(0);//抽到武器就清零保底
                        Debug.Log("自己抽到了武器");
                    }
                    else
                    {
                        // Example with maxBaoDiValue 20: a counter of 19 becomes 20, so the reward
                        // is replaced by a draw from BaoDiChest and the counter resets; a counter
                        // of 5 becomes 6 and is stored again encoded.
                        var beforeBaoDiValue = baoDiCount.JieFaLaoZheng();
                        beforeBaoDiValue += 1;
                        //完成了抓指定次数，打开指定宝箱
                        if (beforeBaoDiValue >= maxBaoDiValue)
                        {
                            finalReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().OpenTheChest(BaoDiChest);
                            Debug.Log("保底了");
                            baoDiCount = FaLaoHuHang.JiaFaLao(0);
                        }
                        else
                        {
                            baoDiCount = FaLaoHuHang.JiaFaLao(beforeBaoDiValue);
                        }
                    }
                }

                // The display item keeps a copy of the drawn reward before any currency conversion
                // below, and repeats of the same type are merged into one item with summed counts.
                item = new JinxBlindBosShopQuickItemData();
                item.reward = new JinxReward(finalReward);
                item.NeedShowChestUI = false;
                
                if (Items.TryGetValue(item.reward.rewardType, out JinxBlindBosShopQuickItemData _item))
                    _item.reward.rewardCount += item.reward.rewardCount;
                else
                    Items.Add(item.reward.rewardType, item);

                // For e, a, h and w items, one already owned by isYYHaoinfo or already drawn in
                // this batch becomes currency: "e" turns into ShanZhiFenChen via GetBlackACount,
                // the rest into GoldFish via GetFishCount; a first new one is flagged for the
                // chest UI and the NEW mark.
                if (finalReward.rewardType.StartsWith("h") || finalReward.rewardType.StartsWith("a") || finalReward.rewardType.StartsWith("e") || finalReward.rewardType.StartsWith("w"))
                {
                    goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(finalReward.rewardType);
                    if(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(goodsInfo) || ItemNames.Contains(finalReward.rewardType))
                    {
                        if (finalReward.rewardType.StartsWith("e"))
                        {
                            int count = GetBlackACount(finalReward.rewardType);
                            finalReward.rewardType = "ShanZhiFenChen";
                            finalReward.rewardCount = count;
                            returnBlackACount += count;
                        }
                        else
                        {
                            int count = GetFishCount(finalReward.rewardType);
                            finalReward.rewardType = "GoldFish";
                            finalReward.rewardCount = count;
                            returnFishCount += count;
                        }
                    }
                    else
                    {
                        item.NeedShowChestUI = true;
                        item.NeedShowNew = true;
                        ItemNames.Add(finalReward.rewardType);
                    }
                }

                // Granted rewards are merged by their final type, so converted duplicates add up
                // under GoldFish or ShanZhiFenChen.
                if (collectReward.TryGetValue(finalReward.rewardType, out JinxReward reward))
                    reward.rewardCount += finalReward.rewardCount;
                else
                {
                    reward = new JinxReward(finalReward);
                    collectReward.Add(reward.rewardType, reward);
                }
            }

            // Deducts the opened count from this level's stored count by passing a negative amount
            // in the same number-plus-ID form.
            var Conts = FaLaoHuHang.JiaFaLao($"{-OpenCount}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(data.Level.ToString().JiaFaLao(), Conts, "JinxBlindBoxOpenBoxPage", "OpenBox");

            foreach (var key in collectReward)
                JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardPure(key.Value, false, "JinxBlindBoxShopBoxPage", $"QuickOpenBox-{data.Level}");

            // Sorting puts equipment-like items first so they appear at the top of the reveal
            // grid.
            Items = CollectionExpansion.SortByKey(Items, ItemSort);
            Queue<JinxBlindBosShopQuickItemData> rewardQueue = new Queue<JinxBlindBosShopQuickItemData>();
            foreach (var val in Items.Values) rewardQueue.Enqueue(val);
            // The list opens with the fish window and confirm button hidden; the confirm button
            // only appears once StartShowLianChouList has placed every item.
            GobjOpenBoxPage.SetActiveEx(false);
            LianChouList.ShowListWindow(true);
            LianChouList.ShowFishWindow(false);
            LianChouList.SetLabFishCount(returnFishCount);
            LianChouList.SetLabBlackACount(returnBlackACount);
            LianChouList.ShowConfirmButton(false);
            LianChouList.ResetRow();

            // Confirm is a two-step flow when any currency was converted: the first press swaps to
            // the fish window and installs the final cleanup as the new confirm action; otherwise
            // the first press cleans up directly.
            LianChouList.SetConfirmCallBack(() =>
            {
                if (returnFishCount > 0 || returnBlackACount > 0)
                {
                    LianChouList.ShowListWindow(false);
                    LianChouList.ShowFishWindow(true);
                    LianChouList.SetConfirmCallBack(()=> 
                    {
                        GobjOpenBoxPage.SetActiveEx(false);
                        GobjOpenBoxPage.RefreshBaoDiTips();
                        RefreshBoxList();
                        LianChouList.DoHide();
                    });
                }
                else
                {
                    GobjOpenBoxPage.SetActiveEx(false);
                    GobjOpenBoxPage.RefreshBaoDiTips();
                    RefreshBoxList();
                    LianChouList.DoHide();
                }
            });
            LianChouList.DoShow();
            // Cleared so the first revealed item always shows and sorts its row.
            tempRow = null;
            StartCoroutine(StartShowLianChouList(rewardQueue, 0));

            FlurryStatisticsGame.SuperBox_OpenBox(data.Level,OpenCount);
            
            // The pity counter is saved only after the whole batch succeeds; the early return for
            // too few boxes leaves it unchanged.
            JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().SetCurBaoDiCost(data.Level,baoDiCount);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            // After the count has parsed, failures are only logged; the reset path below runs only
            // when the count itself failed to parse.
            if (countParsed) return;
            Debug.Log("作弊了:修改supercoin");
            var yy = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(data.Level.ToString().JiaFaLao(), yy, "JinxBlindBoxOpenBoxPage", "QuickOpenBoxZuoBi");
            JinxHttpClien.SharedJinxHttpClien().SaveUserData();
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }
        
    }

    /// <summary>
    /// Places items five per row: OnUseIndex 7 goes to row 1, slot 2; it expects a non-empty queue,
    /// which QuickOpenBox always supplies.
    /// </summary>
    IEnumerator StartShowLianChouList(Queue<JinxBlindBosShopQuickItemData> rewards, int OnUseIndex)
    {
        do
        {
            JinxBlindBosShopQuickItemData item = rewards.Peek();
            // A new item first plays the chest UI with a count of 1; the flag is cleared and the
            // item left queued, so the coroutine restarted from the UI callback places it in the
            // grid, then this run ends.
            if (item.NeedShowChestUI)
            {
                item.NeedShowChestUI = false;
                JinxReward reward = new JinxReward { rewardType = item.reward.rewardType, rewardCount = 1 };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(reward, () =>
                {
                    StartCoroutine(StartShowLianChouList(rewards, OnUseIndex));
                }, GetRewardWay.SuperBox);
                yield break;
            }
            rewards.Dequeue();
            JinxBlindBosShopLianChouItemRow row = LianChouList.GetRow(OnUseIndex / 5);
            // A row is shown and the list re-sorted only when the index first moves into it, so
            // rows appear one at a time.
            if (tempRow == null || tempRow != row)
            {
                row.DoShow();
                tempRow = row;
                LianChouList.SortGrid();
            }
            JinxBlindBosShopLianChouItemModel listItem = row.GetItem(OnUseIndex++ % 5);
            listItem.SetItem(item);
            listItem.ShowView();
            row.SortGrid();
            listItem.ZhanShi();

            yield return new WaitForSeconds(0.2f);
        } while (rewards.Count > 0);
        // Reached once the queue is empty, letting the confirm callback set in QuickOpenBox run.
        LianChouList.ShowConfirmButton(true);
    }

    public void ShowPushTipShouZhi(bool Show)
    {
        // Assigning the bindable value drives GobjGuidePush through the handler added in DoInit.
        NeedShowNotBoxPushGuide.Value = Show;
    }


    #region//开完箱子回调

    /// <summary>
    /// Runs when the push open page ends: in the guide it shows the open-box guide, lighting every
    /// slot's guide point, and replays the idle animation; otherwise it shows the fish window.
    /// Slots are rebound in both cases.
    /// </summary>
    void ShowGetFishWindow(){
        if(ShopManager.IsInGuide)
        {
            
            ShopManager.ShowOpenBoxGuide(() =>
            {
                for (int i = 0; i < BoxParent.childCount; i++)
                {
                    BoxParent.GetChild(i).GetComponent<JinxBlindBosShopBoxItem>().ShowGobjBtnGuidePoint(true);
                } 
            });
            PlayPushButtonAnimation();
        }
        else
        {
            GetFishWindow.SetActive(true);
        }
        RefreshBoxList();
        mAudioService.PlayYinXiao("SFX_F_GetChest", 1);
    }

    /// <summary>
    /// Closes the fish window, restores the idle button animation and redraws the pity bar for the
    /// new open count.
    /// </summary>
    void ConfirmFishWindow(){
        PlayPushButtonAnimation();
        GetFishWindow.SetActive(false);
        RefreshBaodi();
    }

    void PlayPushButtonAnimation()
    {
        // Shares its animation name with the Stop calls in DelayforPushEffect and GoOpenBoxPage.
        GobjButtonModel.GetComponent<Animation>().Play("MangHeButton_idel");
    }

    /// <summary>
    /// Used by the guide to point at the push button, forcing the big button to be chosen.
    /// </summary>
    public void ShowGobjPushGuidePoint()
    {
        GobjPushGuidePoint.SetActive(true);
        ChooseBigPush();
    }

    /// <summary>
    /// Only acts during the guide, after a push has paid out.
    /// </summary>
    void ShowPushGuide()
    {
        if(ShopManager.IsInGuide)
        {
            ShopManager.ShowAllBoxGuide();
        }
    }

    /// <summary>
    /// Fills the slider with opened-without-S-box count over the required count, capped at 1; e.g.
    /// 15 of 20 gives 0.75 and a remaining count of 5.
    /// </summary>
    void RefreshBaodi()
    {
        int boxCount = mBlindBoxService.GetOpenBoxNotSBoxCount().JieFaLaoZheng();
        int maxBaoDiValue = mBlindBoxService.MaxOpenBoxNotSBoxNeedGetSBox.JieFaLaoZheng();
        float value = ((float)boxCount / (float)maxBaoDiValue);
        if (value > 1)
            value = 1;
        sliBaodi.value = value;
        string tipText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GetChestBaoDiTips");
        string chestCount = (maxBaoDiValue - boxCount).ToString();
        string boxTex = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BOX_NAME");//宝箱
        string boxTex1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox1_Tittle");//盲盒Tittle
        
        // Placeholders 0, 1 and 2 receive the remaining count, the box name and the blind box
        // title.
        labBaodi.text = string.Format(tipText, chestCount, boxTex, boxTex1);
    }

    #endregion//开完箱子回调

    /// <summary>
    /// Only the big button is notified after buying coins.
    /// </summary>
    public void OnBuyGameCoinSuccess()
    {
        BigPushBtn.OnBuyGameCoinSuccess();
    }

}
/*
 *宝箱商店的宝箱菜单
 */
