/*
 * Builds the weapon bundle list once, loading one banner prefab per sale entry into gridContainer
 * and keeping each banner in a dictionary keyed by its SaleID. Each banner is given its sale data,
 * the buy, timeout and back-button callbacks, and the current push ID before it is shown.
 * RefreshSaleItemBuyButton later pushes a fresh push ID to every stored banner, so it relies on
 * InitItem having created the dictionary first. RefreshListPosDuiQi re-lays the table and then
 * snaps the scroll view back to its top-left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening.Plugins;
using BrireRel;
using UnityEngine;


public class JinxMarketWeaponSalePage : MonoBehaviour
{
    [SerializeField] private Transform gridContainer;
    [SerializeField] private UIScrollView ZhuaYiHa;
    [SerializeField] private ZiDongDuiqiUITable ZiDongDuiQi;

    /// <summary>
    /// Filled only by the load callbacks, one banner per SaleID; stays null until InitItem runs.
    /// </summary>
    private Dictionary<string, MarketLiBaoBannerUIViewModel_Weapon> DicWeaponMarketGameObject;

    //初始化商城页
    public void InitItem(Action<JinxMarketSaleDataBase> onClickBuy, Action refreshLimitSale,
        Action androidBackBtnFunc)
    {
        InitWeaponSaleList(onClickBuy, refreshLimitSale, androidBackBtnFunc);
    }

    //初始化武器礼包列表
    private void InitWeaponSaleList(Action<JinxMarketSaleDataBase> onClickBuy, Action refreshLimitSale,
        Action androidBackBtnFunc)
    {
        // The null check makes setup one-shot: later calls do nothing, so callbacks passed on a
        // second call are ignored.
        if (DicWeaponMarketGameObject == null)
        {
            DicWeaponMarketGameObject = new Dictionary<string, MarketLiBaoBannerUIViewModel_Weapon>();
            IList<JinxWeaponLiBaoData> TempSaleList =
                JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService()
                    .GetAllMarketWeaponSaleData();
            // Read once before the loads start, so every banner built here gets the same push ID.
            string curPushId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
                .GetCurHomeShowXianShiID();
            for (int i = 0; i < TempSaleList.Count; i++)
            {
                // The loop index goes in as an argument and comes back to the callback, so the
                // callback reads its entry by that index rather than by the shared loop variable,
                // which a deferred callback would see at its final value.
                ResourceManager.LoadPrefab<MarketLiBaoBannerUIViewModel_Weapon>("UI/EN_CN/EN/" + TempSaleList[i].PerfeabName,
                    (NeedAddItem, index) =>
                    {
                        NeedAddItem.name = TempSaleList[index].SaleID;
                        NeedAddItem.SetSaleData(TempSaleList[index]);
                        NeedAddItem.SetOnClickBuyButton(onClickBuy);
                        NeedAddItem.SetOnPushTimeOut(refreshLimitSale);
                        NeedAddItem.SetAndroidBackBtnFunc(androidBackBtnFunc);
                        NeedAddItem.RefreshBannerInfo(curPushId);
                        NeedAddItem.ShowView(true);
                        // Dictionary.Add throws if two sale entries share a SaleID.
                        DicWeaponMarketGameObject.Add(TempSaleList[index].SaleID, NeedAddItem);
                    }, gridContainer, i);
            }
        }
    }

    public void RefreshSaleItemBuyButton()
    {
        string curPushId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService()
            .GetCurHomeShowXianShiID();
        foreach (var item in DicWeaponMarketGameObject.Values)
        {
            item.RefreshBannerInfo(curPushId);
        }
    }

    public void RefreshListPosDuiQi()
    {
        // The table is re-laid first so the scroll view resets against the new content bounds.
        ZiDongDuiQi.ResetPosition();
        ZhuaYiHa.contentPivot = UIWidget.Pivot.TopLeft;
        ZhuaYiHa.ResetPosition();
    }
}
