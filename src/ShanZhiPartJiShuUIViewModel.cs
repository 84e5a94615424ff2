/*
 * Links the five count labels of the view to ShanZhiManager count events. InitShanZhiPartJiShu
 * registers each view setter, and OnDestroy unregisters the same method-group delegates. The
 * RequireComponent attribute keeps the view on the same GameObject as this component, and that
 * view is reached through mUIView.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ShanZhiPartJiShuUIView))]
public class ShanZhiPartJiShuUIViewModel : ViewModeBase<ShanZhiPartJiShuUIView>
{
    private ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }

    public void InitShanZhiPartJiShu()
    {
        // Each registration passes -1 and true. The same view methods are later handed to the
        // matching unregister calls.
        ShanZhiManager.RegisterOwnFXCountEvent(mUIView.SetLabOwnHairCount, -1, true);
        ShanZhiManager.RegisterOwnTopCountEvent(mUIView.SetLabTopCount, -1, true);
        ShanZhiManager.RegisterOwnHandsCountEvent(mUIView.SetLabHandsCount, -1, true);
        ShanZhiManager.RegisterOwnBottomCountEvent(mUIView.SetLabBottomCount, -1, true);
        ShanZhiManager.RegisterOwnShoseCountEvent(mUIView.SetLabShoseCount, -1, true);
    }

    private void OnDestroy()
    {
        // If an unregister call throws, the calls after it are not made. The exception is then
        // swallowed, so destruction carries on.
        try
        {
            ShanZhiManager.UnregisterOwnFXCountEvent(mUIView.SetLabOwnHairCount);
            ShanZhiManager.UnregisterOwnTopCountEvent(mUIView.SetLabTopCount);
            ShanZhiManager.UnregisterOwnHandsCountEvent(mUIView.SetLabHandsCount);
            ShanZhiManager.UnregisterOwnBottomCountEvent(mUIView.SetLabBottomCount);
            ShanZhiManager.UnregisterOwnShoseCountEvent(mUIView.SetLabShoseCount);
        }
        catch (System.Exception)
        {
        }
    }
}
