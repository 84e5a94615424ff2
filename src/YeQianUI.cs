/*
 * Tab button views. The abstract base toggles a red dot and selected and unselected objects, and
 * forwards clicks to a stored action. YeQianUIView binds two bool properties to those toggles so
 * that setting a value updates the visuals.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 页签按钮基类
/// （页签按钮基类的 View 是 YeQianUIView）
/// </summary>
public abstract class YeQianUIViewBase : ViewBase
{
    [SerializeField] private GameObject GobjRedPoint;
    [SerializeField] private GameObject GobjOnChoose;
    [SerializeField] private GameObject GobjNotChoose;

    private System.Action _ClickDo;

    public void ShowGobjRedPoint(bool show)
    {
        GobjRedPoint.SetActiveEx(show);
    }

    public void ShowGobjOnChoose(bool show)
    {
        GobjOnChoose.SetActiveEx(show);
    }

    public void ShowGobjNotChoose(bool show)
    {
        GobjNotChoose.SetActiveEx(show);
    }

    public void SetClickCB(System.Action clickDo)
    {
        _ClickDo = clickDo;
    }

    /// <summary>
    /// Does nothing until SetClickCB supplies an action; subclasses may override it.
    /// </summary>
    public virtual void ClickDo()
    {
        _ClickDo?.Invoke();
    }
}

public class YeQianUIView : YeQianUIViewBase
{
    /// <summary>
    /// Both start true. The handlers are attached in DoInitialize, so the toggles follow these
    /// values only after initialization.
    /// </summary>
    readonly BindableProperty<bool> needShowRedPoint = new BindableProperty<bool>(true);
    readonly BindableProperty<bool> onChoose = new BindableProperty<bool>(true);

    protected override void DoInitialize()
    {
        base.DoInitialize();
        needShowRedPoint.AddEvent(ShowGobjRedPoint);
        // The selected and unselected objects are always set to opposite states.
        onChoose.AddEvent(choose =>
        {
            ShowGobjOnChoose(choose);
            ShowGobjNotChoose(!choose);
        });
    }

    public void SetNeedShowRedPoint(bool needShow)
    {
        needShowRedPoint.Value = needShow;
    }

    public void SetYeQianOnChoose(bool _onChoose)
    {
        onChoose.Value = _onChoose;
    }
}
