/*
 * Runs the blind-box shop exchange tab. It binds the pre-placed slots under DuiHuanListParent to
 * the service's current exchange list, shows the cost of the next refresh, and keeps the chip
 * label in step with the service's chip event. A paid refresh charges diamonds, records the spend,
 * bumps today's refresh count, regenerates the list in the service, and then replays a short
 * animation that rebinds the slots. InitPage must be paired with OnCloseEvent so that the chip
 * listener is removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 商店兑换页面
/// </summary>
public class JinxBlindBoxShopDuiHuanPage : MonoBehaviour
{
    [SerializeField]
    Transform DuiHuanListParent;//兑换列表父节点
    [SerializeField]
    private UILabel LabCost;//刷新消耗文本
    [SerializeField]
    private DaoJishiTool GobjDaoJiShi;//倒计时
    [SerializeField]
    private GameObject GobjFreeCost;//免费刷新按钮GameObject
    [SerializeField]
    private GameObject GobjDiamondsCost;//钻石刷新按钮GameObject
    [SerializeField]
    private UILabel labBlindBoxIntegral;//筹码量
    //兑换列表Item脚本
    private List<jinxBlindBoxShopBoxRewardItem> MangHeDuiHuanItem;
    //页面回退回调
    private Action mSetClickAndBackBthCloseShop;
    private JinxUserInfoService m_JinxUserInfoService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    //宝箱数据服务类
    private BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
    //货币数据服务类
    private HuoBiDataService HuoBiDataService =>
        JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
    //音频播放类
    private AudioService mAudioService =>JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    //当前兑换列表
    private List<BoxDuihuanRewardData> CurDuiHuanListIndex => mBlindBoxService.GetBlindBoxShopCurDuiHuanList();
    
    
    public void InitPage(Action setClickAndBackBthCloseShop)
    {
        //注册监听筹码变化事件
        BlindBoxServiceImpl.RegisterYuBiCountEvent(ChangeIntegralCount, true);
        mSetClickAndBackBthCloseShop = setClickAndBackBthCloseShop;
        InitDuiHuanList();//初始化兑换列表
        RefreshCostLab();//刷新消耗钻石的显示
        
    }
    
    public void OnCloseEvent()//关闭页面
    {
        //注销监听筹码变化事件
        BlindBoxServiceImpl.UnregisterYuBiCountEvent(ChangeIntegralCount);
    }
    
    public void ShowPage()//刷新页面
    {
        SetDaojishiLabel();//设置倒计时
        // Step 1 of the SuperBoxDuiHuan guide starts only when isOldGuide is false and
        // GetXiaoBaiAllWan returns false for that module.
        if (!JinxServiceFactory.isOldGuide)
        {
            if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SuperBoxDuiHuan))
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.SuperBoxDuiHuan, 1);
            }
        }
    }

    private void RefreshCostLab()//刷新消耗钻石的显示
    {
        //刷新消耗最大为2000
        int diamondsCount = mBlindBoxService.GetTodayRefreshDuiHuanListTimes() *
                            mBlindBoxService.GetTodayRefreshDuiHuanListTimes() * 20;
        if (diamondsCount > 2000)
        {
            diamondsCount = 2000;
        }
        //刷新消耗文本
        if (LabCost != null)
        {
            LabCost.text = $"{diamondsCount} / {HuoBiDataService.GetDiamondCount()}";
        }
        bool hasId = diamondsCount > 0;
        //显示免费或付费刷新按钮
        GobjFreeCost.SetActive(!hasId);
        GobjDiamondsCost.SetActive(hasId);
    }

    private void InitDuiHuanList()//初始化兑换列表
    {
        //初始化兑换Item控制列表
        MangHeDuiHuanItem = new List<jinxBlindBoxShopBoxRewardItem>();
        //兑换列表长度
        int size = CurDuiHuanListIndex.Count;
        jinxBlindBoxShopBoxRewardItem mangHeDuiHuanItem;
        // The slot count is fixed by the children already under the parent. List entries beyond
        // the last slot are not shown, and slots beyond the list end are hidden.
        for (int i = 0,n = DuiHuanListParent.childCount; i < n; i++)
        {
            mangHeDuiHuanItem = DuiHuanListParent.GetChild(i).GetComponent<jinxBlindBoxShopBoxRewardItem>();
            MangHeDuiHuanItem.Add(mangHeDuiHuanItem);
            if (i < size)
            {
                mangHeDuiHuanItem.IntiItem(CurDuiHuanListIndex[i]);
                mangHeDuiHuanItem.SetDuiHuanSuccRefreshCallBack(null);
                mangHeDuiHuanItem.SetActiveEx(true);
            }
            else
            {
                mangHeDuiHuanItem.SetActiveEx(false);
            }
        }
    }

    private void RefreshDuiHuanList()
    {
        //刷新消耗最大为2000
        int diamondsCount = mBlindBoxService.GetTodayRefreshDuiHuanListTimes() *
                            mBlindBoxService.GetTodayRefreshDuiHuanListTimes() * 20;
        if (diamondsCount > 2000)
        {
            diamondsCount = 2000;
        }
        // If diamonds fall short, the purchase window opens instead; after a successful purchase,
        // BuyDiamondsSuccCallBack calls this method again with the new balance.
        if (diamondsCount > HuoBiDataService.GetDiamondCount())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(BuyDiamondsSuccCallBack,
                mSetClickAndBackBthCloseShop);
            return;
        }
        // The charge is applied before the count is incremented, so the price paid comes from the
        // old count. The label refreshed afterwards then shows the next, higher price.
        HuoBiDataService.JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-diamondsCount), "JinxBlindBoxShopDuiHuanPage",
            "RealRefreshDuiHuanList", true);
        mBlindBoxService.AddRefreshDuiHuanListUseDiamondsCount(diamondsCount);
        FlurryStatisticsGame.Diamonds_UseWay_RefreshBoxDuiHuanList(diamondsCount);
        mBlindBoxService.SetTodayRefreshDuiHuanListTimes(mBlindBoxService.GetTodayRefreshDuiHuanListTimes() + 1);
        mBlindBoxService.RefreshBlindBoxShopCurDuiHuanListToString();
        RefreshCostLab();       
        RealRefreshDuiHuanList();
        
    }

    private void RealRefreshDuiHuanList()
    {
        string cfCoroutineId = "TweenScaleList";
        // Stopping by the same name cancels an animation still running from an earlier refresh
        // before a new one starts.
        StopCoroutine(cfCoroutineId);
        StartCoroutine(cfCoroutineId);
    }
    
    /// <summary>
    /// Waits one frame, then starts the scale tween and purchase sound on every slot. It blocks
    /// MyButton input while the slots are rebound to the current list 0.1 seconds later, and
    /// releases the block after another 0.1 seconds.
    /// </summary>
    IEnumerator TweenScaleList()
    {
        yield return null;
        for (int i = 0; i < MangHeDuiHuanItem.Count; i++)
        {
            MangHeDuiHuanItem[i].StarRewardTweenScale();
            mAudioService.PlayYinXiao("SFX_Buy_Succeed",1f);
        }
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(0.1f);
        var count = CurDuiHuanListIndex.Count;
        for (int i = 0; i < MangHeDuiHuanItem.Count; i++)
        {
            if (i < count)
            {   
                MangHeDuiHuanItem[i].IntiItem(CurDuiHuanListIndex[i]);
                MangHeDuiHuanItem[i].SetActiveEx(true);
            }
            else
            {
                MangHeDuiHuanItem[i].SetActiveEx(false);
            }
        }

        yield return new WaitForSeconds(0.1f);
        MyButton.isFreeze = false;
    }

    void SetDaojishiLabel()//设置倒计时
    {
        GobjDaoJiShi.enabled = true;//显示倒计时
        GobjDaoJiShi.GetComponent<DaoJishiTool>().StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(),OnFinishDaoJiShi);
        GobjDaoJiShi.gameObject.SetActive(true);
    }

    /// <summary>
    /// When the countdown ends, the slots are re-animated and rebound to the service's current
    /// list, the cost label is refreshed, and a countdown to the next date begins.
    /// </summary>
    void OnFinishDaoJiShi()
    {
        RealRefreshDuiHuanList();
        RefreshCostLab();
        SetDaojishiLabel();
    }

    private void BuyDiamondsSuccCallBack()//成功购买钻石的回调
    {
        JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
        RefreshCostLab();
        RefreshDuiHuanList();
    }
    
    private void ChangeIntegralCount(int count)//监听宝箱筹码事件
    {
        labBlindBoxIntegral.SetTextEx(count);
    }
}
