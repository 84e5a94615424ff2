/*
 * Keeps the bingo count view in step with the data manager: on init it registers the view's
 * SetBingoCount as the count callback.
 */
using UnityEngine;

[RequireComponent(typeof(ElephontBingoCountUIView))]
public class ElephontBingoCountUIViewModel : BrireRel.ViewModeBase<ElephontBingoCountUIView>
{
    ElephontDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetElephontDataManager();
        }
    }
    protected override void OnInite()
    {
        base.OnInite();
        dataManager.RegisterBingoCountEvent(mUIView.SetBingoCount, -1, true);
    }

    public void OnCloseEvent()
    {
        // Pass the same method group that OnInite registered, so that exact callback is removed.
        dataManager.UnregisterBingoCountEvent(mUIView.SetBingoCount);
    }
}
