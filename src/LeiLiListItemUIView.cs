/*
 * Medal row view that recolors the medal for its future or completed state and toggles an
 * in-progress effect.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class LeiLiListItemUIView : HuiZhangUIView
{
    /// <summary>
    /// 正在进行中的特效
    /// </summary>
    [SerializeField]
    private GameObject gobjNowTeXiao;
    /// <summary>
    /// 未来或进行中的
    /// </summary>
    [SerializeField]
    private Color32 futureColor;
    /// <summary>
    /// 已经完成的
    /// </summary>
    [SerializeField]
    private Color32 normalColor;

    /// <summary>
    /// 设置是勋章本身
    /// </summary>
    public void SetHuiZhangStatus(bool isFuture)
    {
        // futureColor or normalColor is applied to the icon, the number label and every UIWidget
        // that FindComponentsInChild returns under Star1 to Star5. The widget list is rebuilt on
        // each call.
        var color = isFuture ? futureColor : normalColor;
        SprHuiZhangIcon.SetColorEx(color);
        LabNumber.SetColorEx(color);
        List<UIWidget> list = new List<UIWidget>();
        list.AddRange(Star1.FindComponentsInChild<UIWidget>());
        list.AddRange(Star2.FindComponentsInChild<UIWidget>());
        list.AddRange(Star3.FindComponentsInChild<UIWidget>());
        list.AddRange(Star4.FindComponentsInChild<UIWidget>());
        list.AddRange(Star5.FindComponentsInChild<UIWidget>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetColorEx(color);
        }
    }

    /// <summary>
    /// 设置是否要显示正在进行中的ui
    /// </summary>
    public void SetIsNow(bool isNow)
    {
        gobjNowTeXiao.SetActiveEx(isNow);
    }
}
