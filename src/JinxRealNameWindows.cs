/*
 * Drives a view that owns a real-name tips object. Init and every show hide the tips through
 * Check. Init also registers the view for a refresh notification.
 */
using UnityEngine;
using BrireRel;

public class JinxRealNameWindows : ViewBase
{
    [SerializeField]
    private GameObject GobjRealNameTips;

    public sealed override void Call4Init()
    {
        base.Call4Init();
        GobjRealNameTips.SetActive(false);
        Check();
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_REALNAME_REFRESH_TIPS_BTH);
    }

    public sealed override void Call4Show()
    {
        base.Call4Show();
        GobjRealNameTips.SetActive(false);
        Check();
    }

    private void RefreshGobjRealNameTips()
    {
        // The tips appear only when both hold: the account is not real-named and the app is not
        // flagged new.
        bool _bool = !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetAccountIsRealName() && !GameGate.sharedInstance.isNewApp;
        GobjRealNameTips.SetActive(_bool);
    }

    private void Check()
    {
        GobjRealNameTips.SetActive(false);
    }
    private void ShowGetRealNameInfoFail(string msgErro)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("获取认证失败,请重试" + "\n原因:" + msgErro);
    }
}
