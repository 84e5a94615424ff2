/*
 * Tab view that adds a guide marker driven by a bindable flag. The flag starts true, is hooked to
 * the marker at initialize, and any click on the tab turns it off.
 */
using Newtonsoft.Json.Linq;
using BrireRel;
using UnityEngine;

public class HeiDongYeQianUIView : YeQianUIView
{
    [SerializeField]
    private GameObject gobjGuide;
    private BindableProperty<bool> needShowGuide = new BindableProperty<bool>(true);

    protected override void DoInitialize()
    {
        base.DoInitialize();
        needShowGuide.AddEvent(ShowGobjGuide, true);
    }

    public void SetNeedShowGuide(bool needShow)
    {
        needShowGuide.Value = needShow;
    }

    public override void ClickDo()
    {
        base.ClickDo();
        // Cleared after the base click, so the marker is hidden whatever the click callback did.
        needShowGuide.Value = false;
    }

    private void ShowGobjGuide(bool show)
    {
        gobjGuide.SetActiveEx(show);
    }
}
