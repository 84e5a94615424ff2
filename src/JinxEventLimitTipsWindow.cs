/*
 * A tips popup with an icon, two text labels and an optional percent sprite. Its confirm button
 * returns a caller-chosen number to a callback, and closing can notify the caller.
 */
using UnityEngine;
/// <summary>
/// 排行榜的 文字 说明和活动要求弹窗
/// </summary>
public class JinxEventLimitTipsWindow : WindowBase
{
    public UISprite SprInfo2Icon;
    public UILabel LabInfo2;
    public UILabel LabTotalTips;
    public GameObject CancelButton;
    /// <summary>
    /// 中间显示的百分号
    /// </summary>
    public UISprite SprBaifenHao;

    System.Action<int> ClickButtonFun;
    System.Action ClickCloseCallBack;
    int _intClickButtonFun;
    public void SetInfo2Icon(string _sprname)
    {
        SetUISprName(SprInfo2Icon, _sprname);
    }
    public void SetBaifenHaoShow(bool _Show)
    {
        // SprBaifenHao may be left unassigned, so it is only toggled when present.
        if (SprBaifenHao != null)
        {
            SprBaifenHao.gameObject.SetActive(_Show);
        }
    }

    public void SetLabTotalTips(string _text)
    {
        SetUILabText(LabTotalTips, _text);
    }
    public void SetLabInfo2(string _text)
    {
        SetUILabText(LabInfo2, _text);
    }
    public sealed override void ClickButton()
    {
        // Base click handling is not run here; the delegate from SetClickButtonFun is invoked with
        // its stored number.
        ClickButtonFun(_intClickButtonFun);
    }

    public void SetClickButtonFun(int _nub, System.Action<int> _ClickButtonFun)
    {
        // 绑定物理事件
        AlneNorADManager.SetonClickAndBackBth(ClickClose);
        // This number is handed back unchanged to the callback on each button click.
        _intClickButtonFun = _nub;
        ClickButtonFun = _ClickButtonFun;
    }


    public void SetCloseWindowCallBack(System.Action callBack)
    {
        this.ClickCloseCallBack = callBack;
    }
    public sealed override void ClickClose()
    {
        base.ClickClose();
        // The optional close callback runs after the base close handling.
        ClickCloseCallBack?.Invoke();
    }

}
