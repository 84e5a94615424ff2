using BrireRel;
using System;
using UnityEngine;

/// <summary>
/// 支线任务或者mitans的问题人像按钮的基本单位
/// </summary>
public class ItemBase : MonoBehaviour
{
    /// <summary>
    /// 按钮上的说明
    /// </summary>
    public UILabel LabInfo;
    /// <summary>
    /// 按钮的状态说明比如开始之类的
    /// </summary>
    public UILabel LabButton;
    /// <summary>
    /// 按钮上的ICON
    /// </summary>
    public UISprite SprInfo;
    /// <summary>
    /// 按钮的响应事件
    /// </summary>
    public Action callFunc;

    /// <summary>
    /// 设置按钮的响应
    /// </summary>
    /// <param name="_callFunc"></param>
    public void SetButtonFunc(Action _callFunc)
    {
        callFunc = _callFunc;
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    public virtual void ClickButton()
    {
        if (callFunc != null)
        {
            callFunc();
        }
    }

    /// <summary>
    /// 设置UISprite名字
    /// </summary>
    /// <param name="_UISpr"></param>
    /// <param name="_SprName"></param>
    public void SetUISprName(UISprite _UISpr, string _SprName)
    {
        if (_UISpr != null)
        {
            _UISpr.spriteName = _SprName;
        }
    }

    /// <summary>
    /// 设置UISprite的颜色
    /// </summary>
    /// <param name="_UISpr"></param>
    /// <param name="_Sprcolor"></param>
    public void SetUISprColor(UISprite _UISpr, Color _Sprcolor)
    {
        if (_UISpr != null)
        {
            _UISpr.color = _Sprcolor;
        }
    }

    /// <summary>
    /// 设置UILabel的内容
    /// </summary>
    /// <param name="_UILab"></param>
    /// <param name="_Text"></param>
    public void SetUILabText(UILabel _UILab, string _Text)
    {
        if (_UILab != null)
        {
            _UILab.text = _Text;
        }
    }

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="_ButtonText"></param>
    public void SetButtonText(string _ButtonText)
    {
        SetUILabText(LabButton, _ButtonText);
    }

    /// <summary>
    /// 设置ICON
    /// </summary>
    /// <param name="_SprName"></param>
    public void SetItemICON(string _SprName)
    {
        SetUISprName(SprInfo, _SprName);
    }

    /// <summary>
    /// 设置info
    /// </summary>
    /// <param name="_info"></param>
    public void SetItemInfo(string _info)
    {
        SetUILabText(LabInfo, _info);
    }
}
