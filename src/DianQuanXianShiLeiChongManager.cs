/*
 * Drives the time-limited cumulative top-up panel: it binds each item view to its tier data, shows
 * progress as a label and a segmented slider, runs an end-time countdown and reports whether any
 * tier can be claimed. InitXianShiLeiChongManager must be called first. It stores three owner
 * callbacks, subscribes OnChangeLeiChongJinDu to QiaoYeBiManager's progress event, which OnDestroy
 * unsubscribes, and reports the claimable state. Item views call OnShowChestUi and OnCloseChestUi,
 * which forward to the owner, and the claimable state is checked again after a chest closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DianQuanXianShiLeiChongManager : MonoBehaviour
{
    [SerializeField]
    private UILabel labJinDu;
    [SerializeField]
    private UISlider sliJinDu;
    [SerializeField]
    private DaoJishiTool daoJishiTool;
    [SerializeField]
    private GameObject gobjEndTips;
    private Action<bool> mRefreshYeQianRedPoint; //设置当前页签红点
    private Action mOnShowChestUi;//点击购买显示领取窗口
    private Action mOnCloseChestUi;//关闭领取窗口，刷新本窗口
    [SerializeField]
    private List<DianQuanXianShiLeiChongItemUIViewModel> ItemList;

    private QiaoYeBiManager mManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); }
    }


    /// <summary>
    /// 初始化时间调用，设置参数
    /// </summary>
    /// <param name="SetHaveSpecialLeiChongCanGet"></param>
    /// <param name="onShowChestUi"></param>
    /// <param name="onHideChestUi"></param>
    public void InitXianShiLeiChongManager(Action<bool> SetHaveSpecialLeiChongCanGet, Action onShowChestUi, Action onHideChestUi)
    {
        mRefreshYeQianRedPoint = SetHaveSpecialLeiChongCanGet;
        mOnShowChestUi = onShowChestUi;
        mOnCloseChestUi = onHideChestUi;

        // The end tip stays hidden until the countdown's end callback, OnEndEvent, shows it.
        gobjEndTips.SetActive(false);
        var datas = mManager.GetXianShiLeiChongDatas();
        // Data is indexed by item position, so the data list needs at least ItemList.Count
        // entries, and any extra data entries get no view.
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].SetLeiChongData(datas[i], OnShowChestUi, OnCloseChestUi);
        }
        RefreshDaoJiShi();
        // This subscription is paired with the unregister in OnDestroy, so a destroyed panel stops
        // receiving progress updates.
        QiaoYeBiManager.RegisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu, true);
        // This runs last so every item already holds its data and state when the owner is told
        // whether anything is claimable.
        CheckYeQianRedPoint();
    }

    /// <summary>
    /// 销毁时执行
    /// </summary>
    private void OnDestroy()
    {
        QiaoYeBiManager.UnregisterCurXianShiLeiChongJinDuEvent(OnChangeLeiChongJinDu);
    }

    /// <summary>
    /// 检查累充是否已经领取
    /// </summary>
    public void CheckIsGotReward()
    {
        for(int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].CheckIsGotReward();
        }
    }

    /// <summary>
    /// 显示领取界面
    /// </summary>
    private void OnShowChestUi()
    {
        mOnShowChestUi?.Invoke();
    }

    /// <summary>
    /// 关闭领取界面
    /// </summary>
    private void OnCloseChestUi()
    {
        mOnCloseChestUi?.Invoke();
        // The check runs again after closing because a claim can change an item's state.
        CheckYeQianRedPoint();
    }

    /// <summary>
    /// 检查是否存在累充可领取
    /// </summary>
    private void CheckYeQianRedPoint()
    {
        bool has = false;
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].mCanGetState.Value == CanGetState.CanGet)
            {
                has = true;
                break;
            }
        }

        // The owner receives false when no item is CanGet, including when ItemList is empty.
        mRefreshYeQianRedPoint?.Invoke(has);
    }

    /// <summary>
    /// 累充进度方法
    /// </summary>
    /// <param name="jinDu"></param>
    private void OnChangeLeiChongJinDu(int jinDu)
    {
        BrireRel.UIViewEx.SetTextEx(labJinDu, jinDu);
        // The slider is split into equal segments, one per item, with full segments for reached
        // targets plus a fraction of the first unreached one. For targets 100, 300, 600 and
        // progress 200: the first segment adds 1/3, and the second adds 1/3 × (200−100)/(300−100)
        // = 1/6, giving 0.5.
        float oneCellJindu = 1f / ItemList.Count;
        float addJindu = 0;
        float preJinDu = 0;
        bool jinDuRate = false;
        for (int i = 0; i < ItemList.Count; i++)
        {
            float nextJindu = 1;
            if (jinDu < ItemList[i].mTargetCache)
            {
                jinDuRate = true;
                // preJinDu holds the last reached target, or 0 if none, so the fraction is
                // measured only within the current segment.
                nextJindu = (jinDu - preJinDu) / (ItemList[i].mTargetCache - preJinDu);
            }
            else
            {
                preJinDu = ItemList[i].mTargetCache;
            }
            addJindu += oneCellJindu * nextJindu;
            if (jinDuRate)
            {
                break;
            }
        }
        BrireRel.UIViewEx.SetValueEx(sliJinDu, addJindu);
    }


    /// <summary>
    /// 刷新倒计时
    /// </summary>
    private void RefreshDaoJiShi()
    {
        // Unity's bool conversion skips the countdown when the tool is unassigned or destroyed.
        if (daoJishiTool)
        {
            daoJishiTool.enabled = true;
            // OnEndEvent is passed as the countdown's end callback and shows the end tip.
            daoJishiTool.StartRefreshDaoJiShi(mManager.GetCurXianShiLeiChongBaseData().EndTime, OnEndEvent);
            daoJishiTool.gameObject.SetActive(true);
        }
    }

    private void OnEndEvent()
    {
        gobjEndTips.SetActive(true);
    }
}
