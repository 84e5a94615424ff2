/*
 * Shows four separate owned-item counts, one label each, set through plain integer setters that
 * the view model calls together on refresh.
 */
using BrireRel;
using UnityEngine;

public class LuFeiItemJiShuUIView : ViewBase
{
    [SerializeField]
    private UILabel LuFeiCount;
    [SerializeField]
    private UILabel LuFeiZuiCount;
    [SerializeField]
    private UILabel LuVelveRenCount;
    [SerializeField]
    private UILabel LuFeiYYCount;

    public void SetLuFeiCount(int count)
    {
        LuFeiCount.SetTextEx( count);
    }
    public void SetLuFeiZuiCount(int count)
    {
        LuFeiZuiCount.SetTextEx( count);
    }
    public void SetLuVelveRenCount(int count)
    {
        LuVelveRenCount.SetTextEx( count);
    }
    public void SetLuFeiYYCount(int count)
    {
        LuFeiYYCount.SetTextEx( count);
    }
}
