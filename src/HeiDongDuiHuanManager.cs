/*
 * Runs the exchange page, a fixed row of reward item views built from listParent's children,
 * together with a refresh button, two promotion buttons and a weekly auto-refresh countdown. A
 * paid or free refresh fetches a new config list from the data manager and swaps it in behind a
 * short slide-out, slide-in animation on TweenModelPoint. The pending list is held in tempConfigs
 * while the animation runs. IsOnMove blocks a second refresh until the animation ends. Hiding the
 * page, or the shared destroy event, kills the animation and applies any pending list at once, so
 * a refresh is never lost halfway.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HeiDongDuiHuanManager : MonoBehaviour
{
    [SerializeField] private Transform listParent;
    
    [SerializeField] private HeiDongDuiHuanRefreshBtnUIViewModel refreshBtn;
    
    [SerializeField] private DaoJishiTool autoRefreshDaoJiShi;
    
    [SerializeField] private Transform TweenModelPoint;
    
    [SerializeField] AnimationCurve  InLiner;
    
    [SerializeField] AnimationCurve  OutLiner;
    
   [SerializeField] private HeiDongSpecialCuXiaoBtnUIViewModel SpecialCuXiaoBtn;
    [SerializeField] private HeiDongLimitFishCuXiaoBtnUIViewModel limitFishCuXiaoBtn;
    
    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private List<HeiDongDuiHuanRewardItemUIViewModel> duiHuanItemList;
    private Action mSetBackBtnToCloseEvent;
    private Action<ItemPinJie> mOnCloseEquipDetail;
    private Tweener mMoveOutListTweener;
    private Tweener mMoveOutScaleListTweener;
    private Tweener mMoveInListTweener;
    private Tweener mMoveInScaleListTweener;
    private bool IsOnMove;
    private List<HeiDongExchangeData> tempConfigs;
    private bool isSetRewardListBefore;
    private Action mShowLimitFishCuXiao;
    private Action mShowSpecialCuXiao;
    
    /// <summary>
    /// Must run before ShowPage. It registers the tween cleanup on the shared destroy event and
    /// wires each item and the refresh button.
    /// </summary>
    public void InitDuiHuanManager(Action setBackBtnToCloseEvent, Action<ItemPinJie> onCloseEquipDetail, Action onDuiHuanBiBuZu,Action showLimitFishCuXiao,Action showSpecialCuXiao)
    {
        SpecialCuXiaoBtn.gameObject.SetActive(true);
        limitFishCuXiaoBtn.gameObject.SetActive(true);
        mSetBackBtnToCloseEvent = setBackBtnToCloseEvent;
        mOnCloseEquipDetail = onCloseEquipDetail;
        mShowLimitFishCuXiao = showLimitFishCuXiao;
        mShowSpecialCuXiao = showSpecialCuXiao;
        
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
        InitList(onCloseEquipDetail,onDuiHuanBiBuZu);
        InitRefreshBtn();
    }

    /// <summary>
    /// The first show loads the full current config. Later shows only re-check the exchanged flags
    /// of the configs already shown. Showing also restarts the countdown and clears the exchange
    /// red point.
    /// </summary>
    public void ShowPage(bool show)
    {
        gameObject.SetActive(show);
        if (show)
        {
            //新手教程
            if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.HeiDongDuiHuan))
            {
                GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.HeiDongDuiHuan, 1);
            }
            
            if (!isSetRewardListBefore)
            {
                isSetRewardListBefore = true;
                RefreshRewardList(dataManager.GetCurHeiDongExchangeConfig());
            }
            else
            {
                RefreshRewardListIsExchanged();
            }
            SetAutoRefreshDaoJiShi();
            dataManager.SetHeiDongExchangeRedPoint(false);
        }
        else
        {
            KillMoveListTweener();
        }
    }

    private void OnDestroyEvent()
    {
        KillMoveListTweener();
    }
    
    /// <summary>
    /// Every child of listParent must carry a HeiDongDuiHuanRewardItemUIViewModel, or the chained
    /// calls fail on null.
    /// </summary>
    private void InitList(Action<ItemPinJie> onCloseEquipDetail,Action onDuiHuanBiBuZu)
    {
        duiHuanItemList = new List<HeiDongDuiHuanRewardItemUIViewModel>();
        HeiDongDuiHuanRewardItemUIViewModel itemUIView;
        
        for (var i = 0; i < listParent.childCount; i++)
        {
            itemUIView = listParent.GetChild(i).GetComponent<HeiDongDuiHuanRewardItemUIViewModel>();
            itemUIView.InitRewardItem(onCloseEquipDetail);
            itemUIView.SetOnDuiHuanBiBuZuCallback(onDuiHuanBiBuZu);
            duiHuanItemList.Add(itemUIView);
        }
    }
    /// <summary>
    /// Duration in seconds of each animation phase, so a refresh swap takes 0.3 seconds in total.
    /// </summary>
    private readonly float MoveModelUseTime = 0.15f;
    private void InitRefreshBtn()
    {
        refreshBtn.SetBackBtnCallback(OnClickRefreshRewardList);
        refreshBtn.ShowView(true);
    }
    
    /// <summary>
    /// Ignored while a swap is animating. The sound is stopped before it is played, so rapid
    /// refreshes restart it.
    /// </summary>
    private void OnClickRefreshRewardList()
    {
        if (IsOnMove)
        {
            return;
        }
        
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("KejiTaskIn");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn");
        
        var configs=dataManager.ClickRandomNewHeiDongExchangeConfig();
        // A null list means the refresh could not be paid for. The diamond sale window's callback
        // closes that window and retries this refresh.
        if (configs == null)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
            {
                JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                OnClickRefreshRewardList();
            },SetBackBtnToCloseEvent);
        }
        else
        {
            // Any earlier animation is cleared first. The new list is parked in tempConfigs until
            // the items are off screen.
            KillMoveListTweener();
            IsOnMove = true;
            tempConfigs = configs;

            // Phase one shrinks to 0.75 and slides to x -630. On completion, the point jumps to
            // local x 630, the new list is applied, and phase two scales back to 1 and slides to
            // 0. The last completion unlocks refreshes.
            mMoveOutScaleListTweener = TweenModelPoint.DOScale(new Vector3(0.75f,0.75f,0.75f), MoveModelUseTime).SetEase(OutLiner);
            
            mMoveOutListTweener = TweenModelPoint.DOMoveX(-630, MoveModelUseTime).SetEase(OutLiner).OnComplete(() =>
            {
                TweenModelPoint.SetLocalVector3_X(630);
                RefreshRewardList(tempConfigs);
                tempConfigs = null;
                
                mMoveInScaleListTweener = TweenModelPoint.DOScale(new Vector3(1f,1f,1f), MoveModelUseTime).SetEase(InLiner);
                
                mMoveInListTweener = TweenModelPoint.DOMoveX(0, MoveModelUseTime).SetEase(InLiner).OnComplete(() =>
                {
                    TweenModelPoint.SetLocalVector3_X(0);
                    IsOnMove = false;
                });
            });
        }
    }

    /// <summary>
    /// Config i goes to item i, so configs needs at least as many entries as there are items.
    /// </summary>
    private void RefreshRewardList(List<HeiDongExchangeData> configs)
    {
        for (int i = 0; i < duiHuanItemList.Count; i++)
        {
            duiHuanItemList[i].RefreshRewardConfig(configs[i]);
        }
    }

    private void RefreshRewardListIsExchanged()
    {
        for (int i = 0; i < duiHuanItemList.Count; i++)
        {
            duiHuanItemList[i].RefreshIsExchanged();
        }
    }
    
    /// <summary>
    /// Counts down to the next Monday from the server time service, decoded into ticks and offset
    /// by one second. When it fires, the current config is reloaded, and the countdown re-arms for
    /// the following week.
    /// </summary>
    private void SetAutoRefreshDaoJiShi()
    {
        if (autoRefreshDaoJiShi != null)
        {
            autoRefreshDaoJiShi.enabled = true;
            string nextDateTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(DayOfWeek.Monday, 0);
            autoRefreshDaoJiShi.StartRefreshDaoJiShi(new DateTime(FaLaoHuHang.JieFaLaoChang(nextDateTime)).AddSeconds(1),  () =>
            {
                RefreshRewardList(dataManager.GetCurHeiDongExchangeConfig());
                SetAutoRefreshDaoJiShi();
            });
            autoRefreshDaoJiShi.gameObject.SetActive(true);
        }
    }
    
    private void SetBackBtnToCloseEvent()
    {
        mSetBackBtnToCloseEvent?.Invoke();
    }

    /// <summary>
    /// The slide-in tween is killed with completion, which runs its completion callback. The other
    /// tweens are simply stopped. A non-null tempConfigs means the slide-out never finished, so the
    /// pending list is applied here. Position and the lock are then reset to their resting state.
    /// </summary>
    private void KillMoveListTweener()
    {
        if (mMoveOutListTweener != null)
        {
            mMoveOutListTweener.Kill();
            mMoveOutListTweener = null;
        }

        if (mMoveInListTweener != null)
        {
            mMoveInListTweener.Kill(true);
            mMoveInListTweener = null;
        }
        
        if (mMoveOutScaleListTweener != null)
        {
            mMoveOutScaleListTweener.Kill();
            mMoveOutScaleListTweener = null;
        }

        if (mMoveInScaleListTweener != null)
        {
            mMoveInScaleListTweener.Kill();
            mMoveInScaleListTweener = null;
        }

        if (tempConfigs != null)
        {
            for (int i = 0; i < duiHuanItemList.Count; i++)
            {
                duiHuanItemList[i].RefreshRewardConfig(tempConfigs[i]);
            }
            tempConfigs = null;
        }
        
        TweenModelPoint.SetLocalVector3_X(0);
        IsOnMove = false;
    }

    private void ShowLimitFishCuXiao()
    {
        mShowLimitFishCuXiao?.Invoke();
    }
    
    private void ShowSpecialCuXiao()
    {
        mShowSpecialCuXiao?.Invoke();
    }

    /// <summary>
    /// Both promotion buttons are activated in InitDuiHuanManager, and these methods then show or
    /// hide their views.
    /// </summary>
    public void ShowSpecialCuXiaoBtn(bool show)
    {
        if (show)
        {
            SpecialCuXiaoBtn.ShowView(true);
        }
        else
        {
            SpecialCuXiaoBtn.HideView();
        }
    }

    public void ShowLimitFishCuXiaoBtn(bool show)
    {
        if (show)
        {
            limitFishCuXiaoBtn.ShowView(true);
        }
        else
        {
            limitFishCuXiaoBtn.HideView();
        }
    }
}
