/*
 * Controller for the weapon detail view: SetWeapon stores the weapon and the close callback and
 * pushes localized text, stats, buff, effect and model into the view. SetWeapon must run before
 * the view is shown, since OnAfterShowView reads the stored weapon to play its audio and binds the
 * back key to CloseWindow.
 */
using Core.Kernel.Cipher;
using BrireRel;
public class JinxWeaponDetailWindowModel : ViewModeBase<JinxWeaponDetailWindow>
{
    [UnityEngine.SerializeField]
    private ScreenshotAndShareBtn shareBtn;
    private ZuoLuoData _weapon;
    private System.Action mOnCloswWindow;
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    protected override void OnInite()
    {
        base.OnInite();
        // The view hides while the share window is open and shows again when it closes.
        this.shareBtn.SetShareBtnCallback(OnShowShareWindow, OnCloseShareWindow);
    }
    public void SetWeapon(ZuoLuoData zuoLuo, System.Action onCloswWindow)
    {
        mOnCloswWindow = onCloswWindow;
        _weapon = zuoLuo;
        mUIView.SetWeaponInIntro(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(zuoLuo.PartIntro));
        mUIView.SetWeaponName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(zuoLuo.PartName));
        mUIView.SetWeaponAtk(zuoLuo.UIChuShiMeiLi, zuoLuo.UITopMeiLi);
        // The bonus fraction becomes a rounded percentage, so 0.123 gives 12.
        mUIView.SetWeaponMulti(UnityEngine.Mathf.RoundToInt(zuoLuo.UITopFenShuJiaCheng * 100));
        mUIView.SetWeaponBuff(zuoLuo.YouQianRenType, zuoLuo.YouQianRenDes);
        mUIView.SetWeaponEffect(zuoLuo.DaoGuangConfig);
        mUIView.SetWeaponModel(zuoLuo.PartPrefabPath, zuoLuo.Locate, zuoLuo.UniqueIdInt);
    }
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // A UIAudio of "0" plays no weapon sound; otherwise other weapon audio stops first.
        if (_weapon.UIAudio != "0")
        {
            mAudioService.StopAllWeaponAudio();
            mAudioService.PlayAudioDelayResuceBGM(_weapon.UIAudio, _weapon.UIAudioVolume, "BGM_UIJinx");
        }
        mAudioService.PlayYinXiao("KejiTaskIn");
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }
    private void OnShowShareWindow()
    {
        mUIView.DoHide();
    }
    private void OnCloseShareWindow()
    {
        mUIView.DoShow();
    }
    private void CloseWindow()
    {
        HideView();
        // The close callback runs after the view is hidden.
        mOnCloswWindow?.Invoke();
    }
}
