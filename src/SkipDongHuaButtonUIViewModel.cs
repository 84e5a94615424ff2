/*
 * Binds the button's choose tag to HeiDongDataManager's static IsSkipKaiJiangAnima event. The
 * handler is unregistered when HeiDongEventManager signals destruction.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(SkipDongHuaButtonUIView))]
public class SkipDongHuaButtonUIViewModel : ViewModeBase<SkipDongHuaButtonUIView>
{
    HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }

    protected override void OnInite()
    {
        HeiDongDataManager.RegisterIsSkipKaiJiangAnimaEvent(mUIView.ShowChooseTag, -1, true);
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterIsSkipKaiJiangAnimaEvent(mUIView.ShowChooseTag);
    }


    private void SkipDongHua()
    {
        // The tag is not set here; it changes only through the registered event.
        dataManager.ChangeIsSkipKaiJiangAnimaState();
    }
}
