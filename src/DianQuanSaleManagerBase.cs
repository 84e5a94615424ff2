/*
 * Base for the DianQuan sale page. InitDianQuanSalePage stores the caller's callbacks and fills
 * DianQuanSaleList with the current QiaoYeBiManager's CuXiao configs. The list receives this
 * class's own handlers, which forward to those callbacks. Subclasses hook in through the virtual
 * get-success and all-rewards methods.
 */
using System;
using UnityEngine;

public class DianQuanSaleManagerBase : MonoBehaviour
{
    [SerializeField]
    protected HuoBiSaleList DianQuanSaleList;
    protected Action mOnBuyDianQuanSuccessCallBack;
    protected Action mOnCloseChestUiCallBack;

    /// <summary>
    /// Looked up from the service factory on every read rather than cached.
    /// </summary>
    private QiaoYeBiManager dianQuanService { get => JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); }
    /// <summary>
    /// 初始化点券售卖界面
    /// </summary>
    /// <param name="refreshYeQianRedPoint"></param>
    /// <param name="onBuyDianQuanSuccessCallBack"></param>
    /// <param name="onGetDianQuanSuccess"></param>
    public virtual void InitDianQuanSalePage(Action<bool> refreshYeQianRedPoint, Action onBuyDianQuanSuccessCallBack, Action onGetDianQuanSuccess)
    {
        mOnBuyDianQuanSuccessCallBack = onBuyDianQuanSuccessCallBack;
        mOnCloseChestUiCallBack = onGetDianQuanSuccess;
        RefreshDianQuanList();
    }

    /// <summary>
    /// Passed straight to the sale list; this class keeps no copy of it.
    /// </summary>
    public void SetExtraCallBack(Action onCloseChestUiCallBack)
    {
        DianQuanSaleList.SetExtraCallBack(onCloseChestUiCallBack); 
    }

    private void RefreshDianQuanList()
    {
        DianQuanSaleList.SetSaleList(dianQuanService.GetCuXiaoConfigs(), OnBuyDianQuanSuccess, OnBuyDianQuanFailed, OnGetDianQuanSuccess);
    }
    private void OnBuyDianQuanSuccess()
    {
        mOnBuyDianQuanSuccessCallBack?.Invoke();
    }

    protected virtual void OnGetDianQuanSuccess()
    {
        mOnCloseChestUiCallBack?.Invoke();
    }

    private void OnBuyDianQuanFailed()
    {

    }

    /// <summary>
    /// Empty hook; DianQuanSaleManager overrides it to realign its list.
    /// </summary>
    protected virtual void OnGetLeiChongAllReward() 
    {
    
    }
}
