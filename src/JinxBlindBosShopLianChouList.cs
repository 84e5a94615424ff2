using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 余额宝下方连抽物品栏
/// </summary>
public class JinxBlindBosShopLianChouList : ViewBase
{
    //列表窗口
    [SerializeField] private GameObject ListWindow = null;

    //小鱼干数量窗口
    [SerializeField] private GameObject FishWindow = null;
    [SerializeField] private UILabel LabFishCount = null;

    //黑A数量窗口
    [SerializeField] private UILabel LabBlackACount = null;
    
    //确认按钮
    [SerializeField] private GameObject ConfirmButton = null;
    
    //所有行，下标小的在上方
    [SerializeField] private List<JinxBlindBosShopLianChouItemRow> ItemModels = null;
    [SerializeField] private UIGrid grid = null;

    /// <summary>
    /// 获取行
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public JinxBlindBosShopLianChouItemRow GetRow(int index)
    {
        return ItemModels[index];
    }

    /// <summary>
    /// 重置所有行
    /// </summary>
    public void ResetRow()
    {
        for (var index = 0; index < ItemModels.Count; index++)
        {
            ItemModels[index].HideRow(); ;
        }
    }

    private Action onConfirm = null;

    public void SetConfirmCallBack(Action onConfirm)
    {
        this.onConfirm = onConfirm;
    }

    /// <summary>
    /// 设置鱼干的数量
    /// </summary>
    /// <param name="count"></param>
    public void SetLabFishCount(int count)
    {
        LabFishCount.SetTextEx($"+{count}");
    }

    /// <summary>
    /// 设置黑A的数量
    /// </summary>
    /// <param name="count"></param>
    public void SetLabBlackACount(int count)
    {
        LabBlackACount.SetTextEx($"+{count}");
    }

    /// <summary>
    /// 设置列表的排序
    /// </summary>
    public void SortGrid()
    {
        grid.repositionNow = true;
    }

    /// <summary>
    /// 显示确认按钮
    /// </summary>
    /// <param name="show"></param>
    public void ShowConfirmButton(bool show)
    {
        ConfirmButton.SetActiveEx(show);
    }
    
      
    /// <summary>
    /// 显示或者隐藏列表窗口
    /// </summary>
    /// <param name="show"></param>
    public void ShowListWindow(bool show)
    {
        ListWindow.SetActiveEx(show);
    }

    /// <summary>
    /// 显示或者关闭鱼干窗口
    /// </summary>
    public void ShowFishWindow(bool show)
    {
        FishWindow.SetActiveEx(show);
    }

    //点击确认按钮
    private void OnClickConfirm()
    {
        onConfirm?.Invoke();
    }
}
