/*
 * Shows the default character wearing the outfit granted for completing easy travel, and lets the
 * player claim it. InitDisplayWindow must finish before the toggle handlers run. It takes the
 * character prefab from the object pool, places it under the view's model point, binds a
 * controller button, then calls SetRoleEquipment. SetRoleEquipment equips each configured part,
 * records it in mAllPartData, and sets the flags that decide which toggle buttons appear.
 * ClickGetButton closes the window and fires the claim callback only once the statistics service
 * reports easy travel complete. HideSpecialBone and OnClickShowSiWa flip the shared flags and
 * reapply parts using the cached part data and skin.
 */
using UnityEngine;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using BrireRel;

public class EasyModeRewardRoleModelDisplayController : ViewModeBase<EasyModeRewardRoleModelDisplayUIView>
{

    /// <summary>
    /// Set by ShowRoleModelDisplayWindow and invoked by CloseWindow just before the view hides.
    /// </summary>
    private Action mOnCloseWindow;

    GameObject roleModel;

    /// <summary>
    /// Rebuilt on each SetRoleEquipment call and keyed by slot. HideSpecialBone indexes FaXing
    /// directly and OnClickShowSiWa indexes NeeCheckPart, so both require SetRoleEquipment to have
    /// filled it first.
    /// </summary>
    private Dictionary<ZBPartType, IPartData> mAllPartData;
    private BraControllerButton BraController;
    private ModelNodeAttrs modelNodeAttm;
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    private CharacterSpecialBoneCache characterSpecialBoneCache;
    /// <summary>
    /// Starts true and keeps its last value unless the equipped hair can control special bones, in
    /// which case SetRoleEquipment loads the stored preference. HideSpecialBone inverts it on each
    /// click.
    /// </summary>
    private bool mNeedShowShanZhiSpecialBoneGobj = true;
    /// <summary>
    /// Reset to true on every SetRoleEquipment call, then replaced by the stored preference only
    /// when some equipped part is SiWa.
    /// </summary>
    private bool NeedShowShanZhiSiWa = true;
    /// <summary>
    /// Default skin captured in SetRoleEquipment and reapplied after every part re-equip in
    /// OnClickShowSiWa.
    /// </summary>
    private LuFeiData dbskin;
    private Action mOnClickGetButton;

    /// <summary>
    /// Resolved from the service factory on every access, not cached.
    /// </summary>
    ShanZhiManager mShanZhiManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); } }

    EasyTravelCompleteRewardConfig RewardConfig { get { return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetEasyTravelCompleteConfig(); } }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        // The claim button is visible only while the statistics service reports easy travel
        // complete, and is rechecked on every refresh.
        mUIView.ShowGetButton(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsCompleteEasyTravel());
    }

    public void ShowRoleModelDisplayWindow(Action onClickGetBtn, Action onCloseWindow)
    {
        // Both callbacks are stored before ShowView so they are in place for any click after the
        // window opens.
        mOnClickGetButton = onClickGetBtn;

        mOnCloseWindow = onCloseWindow;
        ShowView(true);
    }

    public void CloseWindow()
    {
        // Null-conditional, so closing works even if ShowRoleModelDisplayWindow never supplied a
        // callback.
        mOnCloseWindow?.Invoke();
        HideView();
    }

    public async Task InitDisplayWindow()
    {
        // The controller's own GameObject is deactivated before any of the awaits below begin.
        gameObject.SetActive(false);

        string defaultRoleId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        JinxCharacterData jinxCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(defaultRoleId);

        // The pooled instance may carry an old placement, so after it is reparented its local
        // position, rotation and scale are reset to zero, zero and one.
        roleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(jinxCharacterData.characterPrefabName);
        roleModel.transform.parent = mUIView.GetRoleModelPoint();
        roleModel.transform.localPosition = new Vector3(0, 0, 0);
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        roleModel.gameObject.SetActive(true);

        // The button is created under the view's anchor and bound to the model; the four empty
        // strings are passed as given.
        BraController = await BraControllerButton.InstantiateButton(mUIView.GetBraControllerButtonPoint());
        BraController.SetOnControllRoleModels(roleModel, "", "", "", "");

        // Equipment is applied to the model created above before the suit name and description
        // texts are set from the reward config.
        await SetRoleEquipment();
        mUIView.SetSuitName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(RewardConfig.EquipmentName));
        mUIView.SetIntro(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(RewardConfig.Des));

    }

    private async Task SetRoleEquipment()
    {
        bool isSiWa = false;
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        mAllPartData = new Dictionary<ZBPartType, IPartData>();

        // Top, hands, bottoms and shoes are looked up by part id, and hair by equip path id. Each
        // change is awaited before the next starts. The dictionary is new on each call, so the
        // five Add calls cannot hit duplicate keys.
        IPartData mYiFuData = mShanZhiManager.GetPartDataByPartId(RewardConfig.Equip_Top);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mYiFuData, false, false);
        mAllPartData.Add(ZBPartType.YiFu, mYiFuData);
        // isSiWa ends true if any one of the five parts reports isSiWa.
        if (mYiFuData.isSiWa)
        {
            isSiWa = true;
        }

        IPartData mShouTaoData = mShanZhiManager.GetPartDataByPartId(RewardConfig.Equip_Hands);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mShouTaoData, false, false);
        mAllPartData.Add(ZBPartType.ShouTao, mShouTaoData);
        if (mShouTaoData.isSiWa)
        {
            isSiWa = true;
        }

        IPartData mKuZiData = mShanZhiManager.GetPartDataByPartId(RewardConfig.Equip_Bottons);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mKuZiData, false, false);
        mAllPartData.Add(ZBPartType.KuZi, mKuZiData);
        if (mKuZiData.isSiWa)
        {
            isSiWa = true;
        }

        IPartData mXieZiData = mShanZhiManager.GetPartDataByPartId(RewardConfig.Equip_Shose);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mXieZiData, false, false);
        mAllPartData.Add(ZBPartType.XieZi, mXieZiData);
        if (mXieZiData.isSiWa)
        {
            isSiWa = true;
        }

        IPartData mHairData = mShanZhiManager.GetPartDataByEquipPathId(RewardConfig.HairID);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mHairData, false, false);
        mAllPartData.Add(ZBPartType.FaXing, mHairData);
        if (mHairData.isSiWa)
        {
            isSiWa = true;
        }
        // Hair that cannot control special bones leaves the flag at its previous value.
        if (mHairData.CanControllSpecialBone)
        {
            mNeedShowShanZhiSpecialBoneGobj = mShanZhiManager.GetNeedShowSpecialBoneGobj(mHairData, 0);
        }

        modelNodeAttm = roleModel.GetComponent<ModelNodeAttrs>();
        // Both components are read from the model's first child, which must exist or GetChild(0)
        // throws.
        characterSpecialBoneCache = roleModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();
        switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
        switchAnimationPlayerInUI.SetAnimationControllerToRankPage(true);
        // Hides the first child of the model's TSMGWorldJoint node.
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(false);
        // Default skin is requested with an empty string argument and applied after all parts are
        // on.
        dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei("");
        ModelNodeAttrs.changeCharacterSkin(roleModel, dbskin, null, null, null, null);

        mUIView.ShowSpecialBoneBtn(mHairData.CanControllSpecialBone);

        NeedShowShanZhiSiWa = true;
        if (isSiWa)
        {
            // The stored preference is read with the bottoms data and index 0, only when some part
            // is SiWa.
            NeedShowShanZhiSiWa = mShanZhiManager.GetNeedShowSiWa(mKuZiData, 0);
        }

        mUIView.ShowGobjSiWaBtn(isSiWa);
    }

    /// <summary>
    /// 收下
    /// </summary>
    private void ClickGetButton()
    {
        // Not complete yet: the window stays open and a popup shows the reward description key
        // instead.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsCompleteEasyTravel())
        {
            CloseWindow();
            mOnClickGetButton?.Invoke();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(RewardConfig.Des);
        }
    }

    /// <summary>
    /// 剔除刘海
    /// </summary>
    private void HideSpecialBone()
    {
        // Does nothing when the equipped hair cannot control special bones; otherwise flips the
        // flag and applies it to the Hair special-bone cache.
        if (!mAllPartData[ZBPartType.FaXing].CanControllSpecialBone)
        {
            return;
        }
        mNeedShowShanZhiSpecialBoneGobj = !mNeedShowShanZhiSpecialBoneGobj;
        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, mNeedShowShanZhiSpecialBoneGobj);
    }

    /// <summary>
    /// 剔除丝袜
    /// </summary>
    async void OnClickShowSiWa()
    {
        // The flag flips once per click. Then, for each SiWa part, the new value is stored, that
        // part is re-equipped, the part it names in NeeCheckPart is re-equipped, and the skin is
        // reapplied. As an async void handler, its exceptions never reach a caller.
        NeedShowShanZhiSiWa = !NeedShowShanZhiSiWa;
        foreach (var tempData in mAllPartData.Values)
        {
            if (tempData.isSiWa)
            {
                mShanZhiManager.SetNeedShowSiWa(tempData, NeedShowShanZhiSiWa);
                int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
                await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, characterId, tempData, false, false);
                await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, characterId, mAllPartData[tempData.NeeCheckPart], false, false);
                ModelNodeAttrs.changeCharacterSkin(roleModel, dbskin, null, null, null, null);
            }
        }
    }
}
