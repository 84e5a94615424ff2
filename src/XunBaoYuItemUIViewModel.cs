/*
 * Shared base for fish item view models: it holds the XunBao data manager, the current fish config
 * and an unlock flag bound to the view's SetUnlockState in OnInite.
 */
using BrireRel;

public class XunBaoYuItemUIViewModel<TView> : ViewModeBase<TView> where TView : XunBaoYuItemUIView
{
    protected XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
    protected XunBaoYuConfig curConfig;
    protected BindableProperty<bool> isUnlcok = new BindableProperty<bool>();

    protected override void OnInite()
    {
        base.OnInite();
        isUnlcok.AddEvent(mUIView.SetUnlockState, invokeOnAdded: true);
    }
}
