/*
 * Manages the home screen's column of long-running event entry buttons and the toggle that folds
 * them. InitBtnList wires each button's click action once. CheckChangQiEventRuKou decides each
 * button's visibility, rebuilds the foldable list, repositions the grid, expands everything
 * without animation and returns a vertical offset for the caller's layout. The toggle flips
 * mIsZhanKai and moves the foldable buttons and itself by multiples of the grid cell height.
 * needShouNaBtns is shared by the toggle, red point and OnDisable code and is null until the first
 * check.
 */
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HomeChangQiHuoDongRuKouList : MonoBehaviour
{
    [SerializeField]
    private UIGrid OtherBtnGrid;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn YueKaBtn;

    [SerializeField]
    private MangHeHuoDongRuKouBtn GobjSuperBoxBtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn GobjBlackABtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn GobYuRenMarketBth;

    [SerializeField]
    private HuShiHuoDongRuKouBtn GobjHuShiShopBtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn FengMoSignBtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn ShouChongBtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn DouYinFuLiBtn;

    [SerializeField]
    private ChangZhuHuoDongRuKouBtn LeiChongBtn;

    [SerializeField]
    private HomeChangQiHuoDongRuKouShouNaBtn ShouNaBtn;

    /// <summary>
    /// Visible buttons that fold when collapsed, in check order. YueKaBtn and GobjBlackABtn are
    /// never added, so they stay in place.
    /// </summary>
    private List<ChangZhuHuoDongRuKouBtn> needShouNaBtns;

    private ITimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

    private GameStatisticsService m_GameStatistics => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

    private AdvertisingCollectionServiceImpl advertisingCollectionService => JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();

    private NurseShopDataService nurseShopDataService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();

    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();

    /// <summary>
    /// True while expanded; only OnChangeIsZhanKai sets it.
    /// </summary>
    private bool mIsZhanKai;

    /// <summary>
    /// Duration in seconds passed to the expand and collapse calls.
    /// </summary>
    private float TweenTime = 0.3f;
    /// <summary>
    /// Each button stores its action, but the toggle gets OnClickZhanKaiBtn instead of a caller
    /// action.
    /// </summary>
    public void InitBtnList(System.Action onClickBlindBox, System.Action onClickYuRen, System.Action onClickHuShi, System.Action onClickFengMo, System.Action onClickShouChong,
       System.Action onClickYueKa, System.Action onClickBlackA, System.Action onClickDouYinFuLi, System.Action onClickLeiChong)
    {
        GobjSuperBoxBtn.InitBtn(onClickBlindBox);
        GobjBlackABtn.InitBtn(onClickBlackA);
        GobYuRenMarketBth.InitBtn(onClickYuRen);
        GobjHuShiShopBtn.InitBtn(onClickHuShi);
        FengMoSignBtn.InitBtn(onClickFengMo);
        ShouChongBtn.InitBtn(onClickShouChong);
        YueKaBtn.InitBtn(onClickYueKa);
        ShouNaBtn.InitBtn(OnClickZhanKaiBtn);
        DouYinFuLiBtn.InitBtn(onClickDouYinFuLi);
        LeiChongBtn.InitBtn(onClickLeiChong);
    }

    /// <summary>
    /// Each Check method adds one to MaxItemCount whether or not its button shows, and adds one to
    /// IsShowBtnCount only when it does. The result is the height of the hidden slots less half a
    /// cell, scaled by the grid's x scale. For example, with 9 slots, 4 shown, cellHeight 100 and
    /// scale 1, the result is (9-4-0.5)*100 = 450.
    /// </summary>
    public float CheckChangQiEventRuKou()
    {
        // A fresh list on every call, so buttons hidden since the last check no longer fold.
        needShouNaBtns = new List<ChangZhuHuoDongRuKouBtn>();
        int MaxItemCount = 0;
        int IsShowBtnCount = 0;

        CheckYueKaBtn(ref MaxItemCount, ref IsShowBtnCount);
        CheckBlackABtnShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckFengMoSignButtonShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckGobjHuShiShopBtnShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckGobYuRenMarketBthShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckShouChongBtn(ref MaxItemCount, ref IsShowBtnCount);
        CheckSuperBoxBthShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckDouYinFuLiBtnShow(ref MaxItemCount, ref IsShowBtnCount);
        CheckLeiChongBtnShow(ref MaxItemCount, ref IsShowBtnCount);

        // Flags the grid to lay its children out again after the visibility changes above.
        OtherBtnGrid.repositionNow = true;

        this.gameObject.SetActiveEx(IsShowBtnCount > 0);

        // Every check resets to expanded with no tween, then the toggle's red point is recomputed
        // from the new list.
        OnChangeIsZhanKai(true, true);
        RefreshShouNaBtnRedPoint();
        return (MaxItemCount - IsShowBtnCount - 0.5f) * OtherBtnGrid.cellHeight * OtherBtnGrid.transform.localScale.x;
    }

    private void CheckGobYuRenMarketBthShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        GobYuRenMarketBth.SetActiveEx(false);
        // Shown only when both unlock checks pass. The chest-times count is refreshed before it is
        // read for the red point.
        if (ElmeTiaDSer.isUnlockRole())
        {
            if (ElmeTiaDSer.isUnlockYRShopHuodong())
            {
                GobYuRenMarketBth.SetActiveEx(true);
                YuRenShopService.ShareSingleTon.CheckCanGetYuRenChestTimes();
                GobYuRenMarketBth.SetHaveRedPoint(YuRenShopService.ShareSingleTon.GetCanGetYuRenChestTimes().JieFaLaoZheng() > 0);
                IsShowBtnCount += 1;
                needShouNaBtns.Add(GobYuRenMarketBth);
            }
        }
    }

    private void CheckGobjHuShiShopBtnShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        GobjHuShiShopBtn.SetActiveEx(false);
        MaxItemCount += 1;
        if (ElmeTiaDSer.isUnlockRole())
        {
            var IsNurseShopComplete = nurseShopDataService.GetIsCompleteHuShiEvent();
            // Once the HuShi event is complete and every listed count is zero or less, the button
            // stays hidden and is not counted.
            if (IsNurseShopComplete && nurseShopDataService.GetNurseLanYaoCount().JieFaLaoZheng() <= 0 &&
                nurseShopDataService.GetNurseHongYaoCount().JieFaLaoZheng() <= 0 && nurseShopDataService.GetNurseJinYaoCount().JieFaLaoZheng() <= 0 &&
                nurseShopDataService.GetNurseLanHongCount().JieFaLaoZheng() <= 0 && nurseShopDataService.GetNurseChestCount().JieFaLaoZheng() <= 0 &&
                nurseShopDataService.GetNurseSaleChestCount().JieFaLaoZheng() <= 0)
            {
                return;
            }

            if (nurseShopDataService.GetIsUnlockHuShiEvent())
            {
                GobjHuShiShopBtn.SetActiveEx(true);
                GobjHuShiShopBtn.SetHaveRedPoint(false);
                GobjHuShiShopBtn.SetHuShiChestCount(0);
                // The red point is set for free chests or new exchange tips; when neither applies,
                // the button shows the sum of the chest and sale chest counts instead. A completed
                // event shows neither.
                if (!IsNurseShopComplete)
                {
                    var isNeedRedStar = 
                        nurseShopDataService.GetFreeNurseChestCount().JieFaLaoZheng() > 0
                                        || nurseShopDataService.NeedShowNurseDuiHuanNewTips();
                    GobjHuShiShopBtn.SetHaveRedPoint(isNeedRedStar);
                    if (!isNeedRedStar)
                    {
                        GobjHuShiShopBtn.SetHuShiChestCount(nurseShopDataService.GetNurseChestCount().JieFaLaoZheng() + nurseShopDataService.GetNurseSaleChestCount().JieFaLaoZheng());
                    }
                }

                FlurryStatisticsGame.HuShiEvent_FirstShowHushiBtn();
                IsShowBtnCount += 1;
                needShouNaBtns.Add(GobjHuShiShopBtn);
            }
        }
    }

    /// <summary>
    /// Hidden here but still takes a slot in MaxItemCount, which enlarges the returned offset.
    /// </summary>
    private void CheckSuperBoxBthShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        GobjSuperBoxBtn.SetActiveEx(false);
        MaxItemCount += 1;
    }

    /// <summary>
    /// Always shown and counted, with its red point from the FenChen data manager, but it is not
    /// foldable.
    /// </summary>
    private void CheckBlackABtnShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        IsShowBtnCount += 1;
        GobjBlackABtn.SetActiveEx(true);
        GobjBlackABtn.SetHaveRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager().GetBlackAHaveRedPoint());
    }

    private void CheckFengMoSignButtonShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        // Hidden when roles are locked or when every day of the thirty-day sign is done.
        if (!ElmeTiaDSer.isUnlockRole() ||
            JinxServiceFactory.SharedJinxServiceFactory().GetThirtyDaysSignManager().IsSignedAllDay())
        {
            FengMoSignBtn.SetActiveEx(false);
            return;
        }
        FengMoSignBtn.SetActiveEx(true);
        //红点逻辑
        var isNeedRedStar = JinxServiceFactory.SharedJinxServiceFactory().GetThirtyDaysSignManager().GetTodayIsSigned() == 475.JiaFaLao();
        FengMoSignBtn.SetHaveRedPoint(isNeedRedStar);
        IsShowBtnCount += 1;
        needShouNaBtns.Add(FengMoSignBtn);
    }

    private void CheckShouChongBtn(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        ShouChongBtn.SetActiveEx(false);
        // Shown after guide 10202 has occurred and while the Zombie market sale is not owned. The
        // red point follows whether the player has paid real money.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202) &&
            !JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn("Zombie"))
        {
            ShouChongBtn.SetActiveEx(true);
            IsShowBtnCount += 1;
            ShouChongBtn.SetHaveRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney());
            needShouNaBtns.Add(ShouChongBtn);
        }
    }

    /// <summary>
    /// Always shown and counted, but it is not foldable.
    /// </summary>
    private void CheckYueKaBtn(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        YueKaBtn.SetActiveEx(true);
        CheckYueKaRedPoint();
        IsShowBtnCount += 1;
    }

    /// <summary>
    /// The red point is on only when a YueKa id is owned and a reward can be claimed. This method
    /// is public so the red point can be refreshed on its own.
    /// </summary>
    public void CheckYueKaRedPoint()
    {
        YueKaBtn.SetHaveRedPoint(!string.IsNullOrEmpty(yueKaManager.GetOwnYueKaId()) && yueKaManager.HaveRewardCanGet());
    }

    /// <summary>
    /// Like the box button, it is only hidden here and still counts toward MaxItemCount.
    /// </summary>
    private void CheckDouYinFuLiBtnShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        DouYinFuLiBtn.SetActiveEx(false);
    }

    private void CheckLeiChongBtnShow(ref int MaxItemCount, ref int IsShowBtnCount)
    {
        MaxItemCount += 1;
        // Hidden until guide 10202 has occurred, the same gate ShouChongBtn uses.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202) == false)
        {
            LeiChongBtn.SetActiveEx(false);
            return;
        }
        LeiChongBtn.SetActiveEx(true);
        RefreshTotalRechargeBtnRedPoint();
        IsShowBtnCount += 1;
        needShouNaBtns.Add(LeiChongBtn);
    }

    public void RefreshTotalRechargeBtnRedPoint()
    {
        LeiChongBtn.SetHaveRedPoint(JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().HaveRewardCanGet);
    }

    private void OnClickZhanKaiBtn()
    {
        OnChangeIsZhanKai(!mIsZhanKai);
    }

    /// <summary>
    /// The toggle gets a red point if any foldable button shows one, stopping at the first. Buttons
    /// outside the list are ignored.
    /// </summary>
    private void RefreshShouNaBtnRedPoint()
    {
        var haveRedPoint = false;
        for (int i = 0; i < needShouNaBtns.Count; i++)
        {
            if (needShouNaBtns[i].NeedShowRedPoint)
            {
                haveRedPoint = true;
                break;
            }
        }

        ShouNaBtn.SetHaveRedPoint(haveRedPoint);
    }

    /// <summary>
    /// With isInit, the buttons jump straight to their positions instead of tweening; the check
    /// uses this after layout.
    /// </summary>
    private void OnChangeIsZhanKai(bool isZhanKai, bool isInit=false)
    {
        mIsZhanKai = isZhanKai;
        if (isZhanKai)
        {
            for (int i = 0; i < needShouNaBtns.Count; i++)
            {
                needShouNaBtns[i].OnZhanKai(isInit, TweenTime);
            }
            ShouNaBtn.ShouNaBtnOnZhanKai(isInit, TweenTime);
        }
        else
        {
            // Collapsing stacks the foldable buttons at i cell heights, so with cellHeight 100 the
            // third goes to 200. The toggle moves to Count cell heights, just past the last
            // button.
            for (int i = 0; i < needShouNaBtns.Count; i++)
            {
                needShouNaBtns[i].OnShouNa(i * OtherBtnGrid.cellHeight);
            }
            ShouNaBtn.ShouNaBtnOnShouNa(needShouNaBtns.Count * OtherBtnGrid.cellHeight, isInit, TweenTime);
        }
    }

    /// <summary>
    /// Stops running tweens when the list is disabled. The null check covers a disable that comes
    /// before any check has built the list.
    /// </summary>
    private void OnDisable()
    {
        ShouNaBtn.KillTween();
        if (needShouNaBtns != null)
        {
            for (int i = 0; i < needShouNaBtns.Count; i++)
            {
                needShouNaBtns[i].KillTween();
            }
        }
    }
}
