/*
 * Builds a vertical list of exchange entries from the nurse config list and spends the four pill
 * counts when an entry is claimed. RefreshDuiHuanList creates the row views on its first call
 * through AddChildEx and reuses the cached items afterwards; RefreshDuiHuanItem fills each row and
 * gives it the click and success callbacks. A click goes to ClickDuiHuanBthCallBack, which checks
 * CanDuiHuan, deducts the costs, shows the reward and refreshes the markers, while
 * DuihuanSuccesCallBack redraws the list and notifies the page manager. Lock state follows
 * UnlockOrder: an unowned entry stays locked while any lower-order entry is unowned.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

public class JinxNurseDuihuanPage : JinxNursePageBase {
    [SerializeField] GameObject GobjDuiHuanList;

    /// <summary>
    /// Position of the top row; row i is placed at y = 150 + i * POS_Y_JianJu, so with a spacing of
    /// -150 the rows land at 150, 0, -150 and so on.
    /// </summary>
    Vector3 DuiHuanListItemStartPos = new Vector3(0, 150, 0);
    float POS_Y_JianJu = -150;
    /// <summary>
    /// Stays null until the first AddChildEx callback fires, and its non-null state is what moves
    /// RefreshDuiHuanList onto the reuse path.
    /// </summary>
    private List<JinxNurseDuiHuanItem> items;

    /// <summary>
    /// Fetched from the factory on every access rather than stored.
    /// </summary>
    private NurseShopDataService nurseShopDataService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();

    protected override void OnShow() {
        base.OnShow();
        // Runs on each show, so the row states match the pill counts and owned rewards at that
        // moment.
        RefreshDuiHuanList();
    }
	

    /// <summary>
    /// Success handler: refreshes the pill display, re-renders the nearest earlier unowned entry,
    /// redraws every row, logs weapon rewards and finally tells the page manager.
    /// </summary>
    void DuihuanSuccesCallBack(JinxNurseDuiHuanItemInfo _ItemInfo) {
        mJinxNursePageManager.RefreshPillCount();
        RefreshNextOneDuiHuanItem(_ItemInfo);
        RefreshDuiHuanList();
        if (_ItemInfo.NurseDuiHuanReward.rewardType.StartsWith("w") || _ItemInfo.NurseDuiHuanReward.rewardType.StartsWith("w"))
        {
            // The number after the first character is logged, e.g. "w12" logs 12; int.Parse throws
            // if that part is not numeric.
            FlurryStatisticsGame.Get_Weapon_Success_Detail(int.Parse(_ItemInfo.NurseDuiHuanReward.rewardType.Substring(1)), "hs_duihuan");
        }

        this.mJinxNursePageManager.OnDuiHuanCompleteDo();
    }



    void RefreshDuiHuanList()
    {
        var DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();
        if (items == null)
        {
            // On the first call AddChildEx creates DuiHuanList.Count rows from the prefab path
            // under GobjDuiHuanList, and the rows are positioned and filled only inside its
            // callback.
            ViewBaseEx.AddChildEx<JinxNurseDuiHuanItem>(GobjDuiHuanList.transform, "UI/Market/HushiDuiHuanItem", DuiHuanList.Count, (objs) =>
             {
                 this.items = objs;
                 for (int i = 0; i < DuiHuanList.Count; i++)
                 {
                     var mod = items[i];
                     mod.transform.localPosition = new Vector3(DuiHuanListItemStartPos.x, DuiHuanListItemStartPos.y + i * POS_Y_JianJu, DuiHuanListItemStartPos.z);
                     mod.gameObject.SetActive(true);
                     RefreshDuiHuanItem(mod, DuiHuanList[i]);
                 }
             });
    
        }
        else
        {
            // Later calls reuse the cached rows by index, which needs the config list to be no
            // longer than it was when the rows were created.
            for (int i = 0; i < DuiHuanList.Count; i++)
            {
                var mod = items[i];
                mod.transform.localPosition = new Vector3(DuiHuanListItemStartPos.x, DuiHuanListItemStartPos.y + i * POS_Y_JianJu, DuiHuanListItemStartPos.z);
                mod.gameObject.SetActive(true);
                RefreshDuiHuanItem(mod, DuiHuanList[i]);
            }
        }



    }


    /// <summary>
    /// Updates only the new-tips marker of each row, and reads the rows as GobjDuiHuanList children
    /// in the same order as the config list.
    /// </summary>
    void RefreshDuiHuanListBthNewTips()
    {
        var DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();
        for (int i = 0; i < DuiHuanList.Count; i++)
        {
            GobjDuiHuanList.transform.GetChild(i).GetComponent<JinxNurseDuiHuanItem>().SetNewTipsNeedShow(CanDuiHuan(DuiHuanList[i]));
        }

    }


    /// <summary>
    /// If the claimed entry is found and its UnlockOrder is below the highest, the loop scans
    /// backwards from the entry before it and re-renders only the first earlier entry whose ID is
    /// unowned; e.g. claiming index 3 with index 2 owned and index 1 unowned refreshes index 1.
    /// </summary>
    void RefreshNextOneDuiHuanItem(JinxNurseDuiHuanItemInfo _ItemInfo)
    {
        var DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();

        for (int i = 0; i < DuiHuanList.Count; i++)
        {
            if (DuiHuanList[i] == _ItemInfo && DuiHuanList[i].UnlockOrder < GetDuiHuanItemMaxOrder())
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(DuiHuanList[j].ID))
                    {
                        JinxNurseDuiHuanItem _ItemModel = GobjDuiHuanList.transform.GetChild(j).GetComponent<JinxNurseDuiHuanItem>();
                        if (_ItemModel != null)
                        {
                            RefreshDuiHuanItem(_ItemModel, DuiHuanList[j]);
                            return;
                        }


                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns the highest UnlockOrder; because it starts at 0, an empty list or one with only
    /// non-positive orders yields 0.
    /// </summary>
    int GetDuiHuanItemMaxOrder()
    {
        var DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();

        int result = 0;
        for (int i = 0; i < DuiHuanList.Count; i++)
        {
            if (DuiHuanList[i].UnlockOrder > result)
            {
                result = DuiHuanList[i].UnlockOrder;
            }
        }




        return result;
    }


    /// <summary>
    /// Sets all view state for one row: the new-tips flag from affordability, the lock order, the
    /// unlocked details, the callbacks, and last the status built from islock and isgot.
    /// </summary>
    void RefreshDuiHuanItem(JinxNurseDuiHuanItem _DuihuanItem, JinxNurseDuiHuanItemInfo ItemInfo)
    {

     _DuihuanItem.SetNewTipsNeedShow(CanDuiHuan(ItemInfo));

        bool islock = IsLock(ItemInfo);
        // Ownership is looked up here by the reward's rewardType, whereas IsLock and
        // RefreshNextOneDuiHuanItem look it up by the entry ID.
        bool isgot = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(ItemInfo.NurseDuiHuanReward.rewardType);

        _DuihuanItem.SetlockInfo(ItemInfo.UnlockOrder);
        _DuihuanItem.SetUnlockAndNotGetInfo(ItemInfo);

        _DuihuanItem.SetGetItCallBack(ItemInfo, ClickDuiHuanBthCallBack, DuihuanSuccesCallBack);

        _DuihuanItem.SetItemZhuangtai(islock, isgot);


    }


    /// <summary>
    /// Logs the click, then either spends all four costs and shows the reward or, when CanDuiHuan
    /// fails, shows the not-enough popup and changes nothing.
    /// </summary>
    void ClickDuiHuanBthCallBack(JinxNurseDuiHuanItemInfo _ItemInfo,Action GetRewardCallBack)
    {
        FlurryStatisticsGame.HuShiEvent_ClickDuiHuanBth(_ItemInfo.NurseDuiHuanReward.rewardType);

        if (CanDuiHuan(_ItemInfo))
        {
            // Costs are turned into plain ints through JieFaLaoZheng so they can be negated and
            // logged.
            int NeedLanYao = FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedLanYao);
            int NeedHongYao = FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedHongYao);
            int NeedLanHongYao = FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedLanHongYao);
            int NeedJinYao = FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedJinYao);

            // Each count changes by adding the negated cost passed through JiaFaLao; e.g. a cost
            // of 5 adds JiaFaLao(-5).
            this.nurseShopDataService.AddNurseLanYaoCount(FaLaoHuHang.JiaFaLao(-NeedLanYao));
            this.nurseShopDataService.AddNurseHongYaoCount(FaLaoHuHang.JiaFaLao(-NeedHongYao));
            this.nurseShopDataService.AddNurseLanHongYaoCount(FaLaoHuHang.JiaFaLao(-NeedLanHongYao));
            this.nurseShopDataService.AddNurseJinYaoCount(FaLaoHuHang.JiaFaLao(-NeedJinYao));

            // One usage record is sent per pill kind, even for a zero cost; nurse3 carries the
            // JinYao cost and nurse4 the LanHongYao cost, which differs from the order of the
            // deductions above.
            FlurryStatisticsGame.HuShiPill_Use_Way_Detail("nurse1",NeedLanYao,_ItemInfo.NurseDuiHuanReward.rewardType);
            FlurryStatisticsGame.HuShiPill_Use_Way_Detail("nurse2", NeedHongYao, _ItemInfo.NurseDuiHuanReward.rewardType);
            FlurryStatisticsGame.HuShiPill_Use_Way_Detail("nurse3", NeedJinYao, _ItemInfo.NurseDuiHuanReward.rewardType);
            FlurryStatisticsGame.HuShiPill_Use_Way_Detail("nurse4", NeedLanHongYao, _ItemInfo.NurseDuiHuanReward.rewardType);

            JinxReward Reward = new JinxReward();
            Reward = _ItemInfo.NurseDuiHuanReward;
           
            // GetRewardCallBack is passed to the reward display instead of being called here, and
            // the costs are already deducted by this point.
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(Reward, GetRewardCallBack,GetRewardWay.Normal);

            FlurryStatisticsGame.HuShiEvent_SuccessDuiHuanReward(Reward.rewardType);

            // The counts have changed, so the affordability marker of every row is recomputed
            // before the counts and the red point are refreshed.
            RefreshDuiHuanListBthNewTips();
            mJinxNursePageManager.RefreshPillCount();


            this.mJinxNursePageManager.RefreshDuiHuanRedPoint();

            RefreshNextOneDuiHuanItem(_ItemInfo);

        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("Nurse_YaoNot_Enough_Tips");
        }
    }




    /// <summary>
    /// True only when each of the four stored counts, read through JieFaLaoZheng, is at least the
    /// matching cost.
    /// </summary>
    bool CanDuiHuan(JinxNurseDuiHuanItemInfo _ItemInfo)
    {
        bool canGet_hongyao = FaLaoHuHang.JieFaLaoZheng( nurseShopDataService.GetNurseHongYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedHongYao);
        bool canGet_lanyao = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedLanYao);
        bool canGet_jinyao = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount()) >= FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedJinYao);
        bool canGet_lanhongyao = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount()) >= FaLaoHuHang.JieFaLaoZheng(_ItemInfo.NeedLanHongYao);

        return canGet_hongyao && canGet_lanyao && canGet_jinyao && canGet_lanhongyao;
    }



    /// <summary>
    /// An owned entry is never locked. Otherwise it is locked if any entry with a strictly lower
    /// UnlockOrder is unowned; e.g. with orders 1, 2 and 3 and only order 1 owned, order 2 is
    /// unlocked and order 3 is locked, and entries that share an order do not lock each other.
    /// </summary>
    bool IsLock(JinxNurseDuiHuanItemInfo _ItemInfo)
    {
        var DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(_ItemInfo.ID))
        {

            for (int i = 0; i < DuiHuanList.Count; i++)
            {
                if (DuiHuanList[i].UnlockOrder < _ItemInfo.UnlockOrder)
                {
                    if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(DuiHuanList[i].ID))
                    {
                        return true;
                    }
                }

            }

            return false;

        }
        else
        {

            return false;

        }

    }


    /// <summary>
    /// Picks the entry with the largest UnlockOrder, keeping the first one on ties because the test
    /// is strict, then looks up its ZuoLuo data and language strings.
    /// </summary>
    void ShowZhenTongBuff()
    {
        List<JinxNurseDuiHuanItemInfo> DuiHuanList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();

        JinxNurseDuiHuanItemInfo _MaxOrderTemp = null;
        int MaxOrder = -1;
        for (int i = 0; i < DuiHuanList.Count; i++)
        {
            if (DuiHuanList[i].UnlockOrder > MaxOrder)
            {
                MaxOrder = DuiHuanList[i].UnlockOrder;
                _MaxOrderTemp = DuiHuanList[i];
            }

        }

        if (_MaxOrderTemp != null)
        {
            // The ID loses its first character before int.Parse, e.g. "x7" becomes 7.
            ZuoLuoData ZuoLuoTemp = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(_MaxOrderTemp.ID.Substring(1)));
        
            string BuffName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(ZuoLuoTemp.PartName);

            string BuffDes = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(ZuoLuoTemp.YouQianRenDes);

        }

    }


    void ShowWeaponDetail()
    {
        // Opens the weapon detail window for the fixed id 114.
        JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(114);
    }


}
