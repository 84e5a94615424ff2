/*
 * Holds the serialized promotion items of one page and sets them up. InitCuXiaoManager fills the
 * normal items from config, hides the monthly and weekly items, lets the Nanaco manager set up its
 * own weekly item, and gives the weekly free item its config. ShowPage only toggles the
 * GameObject; subclasses add refreshes on top of it.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeiDongCuXiaoManagerBase : MonoBehaviour
{
    [SerializeField]
    List<HeiDongCuXiaoItemUIViewModel> NormalCuXiaoList;
    [SerializeField]
    protected HeiDongNanacoCuXiaoManager NanacoCuXiaoManager;
    [SerializeField]
    HeiDongMeiYueCuXiaoItemUIViewModel MeiYueCuXiao;
    [SerializeField]
    HeiDongMeiZhouCuXiaoItemUIViewModel MeiZhouCuXiao;

    [SerializeField]
    HeiDongMeiZhouFreeCuXiaoItemUIViewModel MeiZhouFreeCuXiao;


    HeiDongDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); }
    }


    public virtual void InitCuXiaoManager(Action setBackBtnToCloseEvent)
    {
        InitNormalCuXiaoList(setBackBtnToCloseEvent);
        InitMeiYueCuXiao(setBackBtnToCloseEvent);
        InitMeiZhouCuXiao(setBackBtnToCloseEvent);
        NanacoCuXiaoManager.InitMeiZhouCuXiao(setBackBtnToCloseEvent);
        InitMeiZhouFreeCuXiao();
    }

    public virtual void ShowPage(bool show)
    {
        gameObject.SetActive(show);
    }

    void InitNormalCuXiaoList(Action setBackBtnToCloseEvent)
    {
        // Items are paired with configs by index. The config list needs at least as many entries
        // as NormalCuXiaoList, or datas[i] throws; extra configs are ignored.
        List<HeiDongCuXiaoConfig> datas = dataManager.GetNormalCuXiaoConfigs();
        for (int i = 0; i < NormalCuXiaoList.Count; i++)
        {
            var cuXiaoListItem = NormalCuXiaoList[i];
            cuXiaoListItem.SetData(datas[i]);
            cuXiaoListItem.SetBackBtnToClosePage(setBackBtnToCloseEvent);
        }
    }

    /// <summary>
    /// Recomputes each normal item's double marker from the stored purchase counts.
    /// </summary>
    protected void RefreshAllDoubleState() {
        for (int i = 0; i < NormalCuXiaoList.Count; i++)
        {
            var cuXiaoListItem = NormalCuXiaoList[i];
            cuXiaoListItem.RefreshDoubleState();
        }
    }

    void InitMeiYueCuXiao(Action setBackBtnToCloseEvent)
    {
        MeiYueCuXiao.gameObject.SetActive(false);
    }

    void InitMeiZhouCuXiao(Action setBackBtnToCloseEvent)
    {
        MeiZhouCuXiao.gameObject.SetActive(false);

    }

    void InitMeiZhouFreeCuXiao()
    {
        // The weekly free item receives config here but no close-page action, unlike the normal
        // items.
        MeiZhouFreeCuXiao.SetData(dataManager.GetMeiZhouFreeCuXiaoConfig());

    }
}
