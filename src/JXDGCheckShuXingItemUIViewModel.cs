/*
 * Shows one attribute row comparing a player value with a boss value. Four bindable properties
 * hold both values and a Good, Bad or None status for each side, and OnInite binds them to view
 * setters. SetShuXing runs Inite first so those bindings exist, then writes the values and
 * statuses.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGCheckShuXingItemUIView))]
public class JXDGCheckShuXingItemUIViewModel : ViewModeBase<JXDGCheckShuXingItemUIView>
{
    private BindableProperty<int> myValue=new BindableProperty<int>(true, 0);

    private BindableProperty<int> bossValue=new BindableProperty<int>(true, 0);

    private BindableProperty<GoodBadStatus> myStatus = new BindableProperty<GoodBadStatus>(true,GoodBadStatus.None);

    private BindableProperty<GoodBadStatus> bossStatus = new BindableProperty<GoodBadStatus>(true,GoodBadStatus.None);


    protected override void OnInite()
    {
        myValue.AddEvent(mUIView.SetMyShuXing);
        bossValue.AddEvent(mUIView.SetBossShuXing);
        myStatus.AddEvent(mUIView.SetMyShuXingStatus);
        bossStatus.AddEvent(mUIView.SetBossShuXingStatus);
    }

    public void SetShuXing(int _myValue,int _bossValue){
        Inite();

        myValue.Value = _myValue;
        bossValue.Value = _bossValue;

        // The higher side is Good and the lower side is Bad; equal values give None on both. For
        // example, 120 against 80 marks the player Good and the boss Bad.
        if (_myValue>_bossValue)
        {
            myStatus.Value = GoodBadStatus.Good;
            bossStatus.Value = GoodBadStatus.Bad;
        }else if (_myValue<_bossValue)
        {
            myStatus.Value = GoodBadStatus.Bad;
            bossStatus.Value = GoodBadStatus.Good;
        }
        else
        {
            myStatus.Value = GoodBadStatus.None;
            bossStatus.Value = GoodBadStatus.None;
        }
    }
    /// <summary>
    /// Values are explicit, and None is zero, the status each side starts with.
    /// </summary>
    public enum GoodBadStatus
    {
        None=0,
        Good=1,
        Bad=2
    }
}
