/*
 * Keeps a bonus time in milliseconds in a bindable property wired to the view's ShowAddTimes.
 * Setting that value shows the change, and then the view is shown.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameDaoJiShiAddTimesView))]
public class GameDaoJiShiAddTimeViewModel : ViewModeBase<GameDaoJiShiAddTimesView>
{
    private BindableProperty<long> AddTimes = new BindableProperty<long>(false, 0);

    #region 实现基类方法

    public override void AutoRefreshData()
    {

    }

    protected override void OnInite()
    {
        HideView();
        // From here on, each new AddTimes value calls ShowAddTimes with it.
        AddTimes.AddEvent(mUIView.ShowAddTimes, -1, false);
    }

    protected override void OnRest()
    {

    }
    #endregion



    public void AddDaoJiShiTimes(long mAddTimes)
    {

        AddTimes.Value = mAddTimes;

        ShowView(true);
    }
}
