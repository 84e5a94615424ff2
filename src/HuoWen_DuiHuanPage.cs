/*
 * Exchange page holding a fixed, inspector-assigned list of HuoWen_DuiHuanItem rows.
 * InitDuiHuanItems pairs the i-th config with the i-th row and asks the yiDuiHuan function how
 * many times that config has already been exchanged. Showing the page binds the back button to
 * DoHide, and hiding it runs the close callback.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class HuoWen_DuiHuanPage : ViewBase
{
    [SerializeField] Transform DuiHuanListParent;
    [SerializeField] UILabel labHuoWenCount;
    [SerializeField] List<HuoWen_DuiHuanItem> mAllItem;

    private Action OnCloseWindow;

    protected override void DoInitialize()
    {
    }

    public void InitDuiHuanItems(List<HuoWenDuiHuanConfig> configs, Func<HuoWenDuiHuanConfig, int> yiDuiHuan,
        Action<HuoWen_DuiHuanItem> callBack, Action<HuoWen_DuiHuanItem> OnClickAddDuiHuanTimes)
    {
        // A mismatch only logs an error; the loop below still walks configs by index into
        // mAllItem.
        if (mAllItem.Count != configs.Count)
        {
            Debug.LogError($"配置表个数{configs.Count}和兑换列表子节点个数{DuiHuanListParent.childCount}不一致呀，如果这里要做不确定数量的方式，要改一下方法");
        }

        for (int i = 0, length = configs.Count; i < length; i++)
        {
            mAllItem[i].SetItem(configs[i], yiDuiHuan(configs[i]), callBack, OnClickAddDuiHuanTimes);
        }
    }

    public void SetCloseWindowCallBack(Action callBack)
    {
        OnCloseWindow = callBack;
    }

    public override void DoShow()
    {
        base.DoShow();
        // Each show rebinds the back button, so back hides this page and then runs the close
        // callback.
        QiXunADManager.SetonClickAndBackBth(DoHide);
    }

    public override void DoHide()
    {
        base.DoHide();
        OnCloseWindow?.Invoke();
    }

    public void ResetAllItemDuiHuanCount()
    {
        // Sets each row back to 1 through its setter, which also resets that row's labels.
        foreach (HuoWen_DuiHuanItem item in mAllItem)
        {
            item.WillDuiHuanTimes = 1;
        }
    }

    public void RefreshHuoWenCountLab(int count)
    {
        labHuoWenCount.SetTextEx(count);
    }
}
