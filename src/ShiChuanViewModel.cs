/*
 * Drives the trial-outfit window. It keeps the currently selected trial entry and binds that
 * entry's cloth name and button state to the view. On a left or right click it steps to the next
 * or previous entry, rotates the view and refreshes the labels. Trying an outfit records the
 * choice in the data service, plays effects, sound and voice, notifies listeners, and closes the
 * window two seconds later.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using BrireRel;

public class ShiChuanViewModel : ViewModeBase<ShiChuanView>
{
    private ShiChuanConfigService ShiChuanConfigService => JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanConfigService();
    private ShiChuanDataService ShiChuanDataService => JinxServiceFactory.SharedJinxServiceFactory().GetShiChuanDataService();
    /// <summary>
    /// Bound to view setters in OnInite, so assigning Value pushes the new value to the view.
    /// </summary>
    private BindableProperty<string> ClothName = new BindableProperty<string>();
    private BindableProperty<bool> CurTryBthState = new BindableProperty<bool>(false);
    private ShiChuanData CurShiChuanData;
    private System.Action CloseDo;
    public void SetCloseWindowDo(System.Action CallBack)
    {
        CloseDo = CallBack;
    }
    public override void AutoRefreshData()
    {
        // The tries left come from the data service, and the maximum comes from the config entry.
        mUIView.SetTryTimes(ShiChuanDataService.GetShiChuanLeftTimes(CurShiChuanData.ShiChuanID), CurShiChuanData.CanTryMaxTimes);
        ClothName.Value = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(CurShiChuanData.TryClothID).EquipmentName);
        CurTryBthState.Value = ShiChuanDataService.GetisClickTry();
    }
    protected override void OnInite() 
    { 
        // Must run before AutoRefreshData, which reads CurShiChuanData.
        CurShiChuanData = ShiChuanConfigService.GetNeedShiChuanDataByID(0);

        // The bindings are made before any refresh so that later Value assignments reach the
        // labels.
        ClothName.AddEvent(mUIView.SetClothName);
        CurTryBthState.AddEvent(mUIView.SetBthStatue);
        mUIView.IniteCharaterClothAndWeapon(ShiChuanConfigService.GetAllShiChuanDatas());
        mUIView.ShichuanEffect(false);
    }

    protected override void OnRest()
    {

    }
    private void ClickLeftTryCloth()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_TaskOut");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskOut", 1, false);
        // A left click pairs GetNextShiChuan with MoveLeftTryCloth; the data step and the view
        // rotation must keep the same pairing, or the shown model and the selected entry drift
        // apart.
        CurShiChuanData = ShiChuanConfigService.GetNextShiChuan(CurShiChuanData.ShiChuanID);
        mUIView.MoveLeftTryCloth();
        AutoRefreshData();
    }

    private void ClickRightTryCloth()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_TaskIn");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskIn", 1, false);
        CurShiChuanData = ShiChuanConfigService.GetLastShiChuan(CurShiChuanData.ShiChuanID);
        mUIView.MoveRightTryCloth();
        AutoRefreshData();
    }

    private void ClickTryCloth()
    {
        ShiChuanDataService.SetClothisClickTry(true);
        ShiChuanDataService.StartShiChuan(CurShiChuanData.ShiChuanID);
        CurTryBthState.Value = true;
        mUIView.ShichuanEffect(true);
        mUIView.PlayDangQianModelShiChuanDongHua(CurShiChuanData.ShiChuanID);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RefreshDefShanZhiToChoose);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.RefreshDefZuoLuoToChoose);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_IngameTool_Get");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_IngameTool_Get", 1, false);
        // Random.Range with int arguments excludes the upper bound, so the voice clip name ends in
        // 1 to 5.
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYuYin("MakeUpVo-"+Random.Range(1,6).ToString(),1);

        // Stopping by name first means repeated clicks restart the two-second wait instead of
        // queuing two closes.
        StopCoroutine(nameof(DelayCloseWindows));
        StartCoroutine(nameof(DelayCloseWindows));
    }
    /// <summary>
    /// Cached so the same wait object is reused each time a close is scheduled.
    /// </summary>
    WaitForSeconds ClickTryDelayClothTimes = new WaitForSeconds(2.0f);
    IEnumerator DelayCloseWindows()
    {
        yield return ClickTryDelayClothTimes;
        CloseWindows();
    }
    private void CloseWindows()
    {
        HideView();
        CloseDo?.Invoke();
        // Destroys only this view model component, after the view is hidden and the callback has
        // run.
        Destroy(this);
    }
}
