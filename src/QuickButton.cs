/*
 * Toggle button that shows or hides a quick tag. Each OnClickQuick flips a bindable flag that
 * starts false, the flag's change event updates quickTag, and IsQuick returns the current value.
 */
using UnityEngine;
using BrireRel;

public class QuickButton : ViewBase
{
    private BindableProperty<bool> isQuick = new BindableProperty<bool>(true, false);
    [SerializeField]
    private GameObject quickTag;
    protected override void DoInitialize()
    {
        isQuick.AddEvent(ShowQuickTag);
    }

    private void ShowQuickTag( bool show)
    {
        quickTag.SetActive(show);
        
    }

    public bool IsQuick()
    {
        return isQuick.Value;
    }

    void OnClickQuick()
    {
        isQuick.Value = !isQuick.Value;
    }
}
