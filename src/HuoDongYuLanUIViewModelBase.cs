/*
 * Base for activity preview screens that build a posed role model from a derived
 * HuoDongRoleConfig. InitRolePage loads the default character from the object pool and applies
 * five appearance parts, a skin and, when configured, a weapon. It then creates the
 * BraControllerButton panel for the model. Each step awaits the previous one, since later steps
 * need roleModel and the ModelNodeAttrs found while loading. Showing the view plays the configured
 * audio and, on the first show after a hide, restarts the pose animation. The view also opens a KV
 * window and a weapon try window, and toggles special bones for parts that allow it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BrireRel;
using System.Threading.Tasks;

//活动设定界面基类
public abstract class HuoDongYuLanUIViewModelBase<TView> : ViewModeBase<TView> where TView : HuoDongYuLanUIView
{
    [CustomLabel("KV弹窗")]
    [SerializeField] private KvWindow kvWindow;
    [CustomLabel("显示界面播放武器攻击动画")]
    [SerializeField] private bool PlayWeaponTryInShow = false;
    [CustomLabel("是否需要展示姿态")]
    [SerializeField] private bool NeedPlayShanZhiZiTai = false;
    [CustomLabel("是否使用用户的皮肤设定")]
    [SerializeField] private bool UserPlayerSetting = false;
    [SerializeField] private BuildRoleModelInfo roleInfo;
    protected GameObject roleModel;
    BraControllerButton mBraController;
    //rolepage 动画
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    private ModelNodeAttrs modelNodeAttm;
    private CharacterSpecialBoneCache characterSpecialBoneCache;
    private System.Action mSetAndroidBackBtn;
    private ZuoLuoData CurZuoLuoData;
    private Coroutine WeaponTryCoroutine;


    private AudioService audioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

    private bool mIsShowing = false;

    List<IPartData> mShanZhiPartDatas;
    

    /// <summary>
    /// Visibility flag flipped by HideSpecialBone; its starting value comes from the last
    /// controllable part in SetRoleShanZhi.
    /// </summary>
    private bool mNeedShowShanZhiSpecialBoneGobj = true;
    
    //能否控制特殊骨骼的显隐
    private bool mCanControllSpecialBone;

    //活动武器角色缺省套装是否需要武器
    private bool mHaveWeapon;

    protected abstract HuoDongRoleConfig HuoDongRoleConfig { get; }
    public async Task InitRolePage(System.Action callBack)
    {
        // Stored and invoked when the KV window or the weapon try window closes, to restore
        // back-button handling.
        mSetAndroidBackBtn = callBack;
        // Must run first: it writes the default skin and pose into the config and sets
        // mHaveWeapon, which decides below whether a weapon is loaded.
        CheckRoleInfoConfig();
        mUIView.SetEquipName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(HuoDongRoleConfig.DuiHuaName));
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        await LoadRoleModel();
        await SetRoleShanZhi(chanaracterId);
        // The returned GoodListID is passed to the controller panel together with the model.
        string skinId = SetRoleSkin(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId());
        if (mHaveWeapon)
        {
            await SetRoleWeapon(chanaracterId);
        }
        
        //控制面板
        mBraController = await BraControllerButton.InstantiateButton(mUIView.BraButtonParent, false);
        mBraController.SetOnControllRoleModels(roleModel, skinId);
        kvWindow.ShowGobjWindow(false);
        mUIView.ShowSpecialBoneBtn(mCanControllSpecialBone);
        
    }

    private void CheckRoleInfoConfig()
    {
        // Writes the defaults into the config object itself, so later readers see them too.
        if (string.IsNullOrEmpty(HuoDongRoleConfig.skin))
        {
            HuoDongRoleConfig.skin = "k000";
        }
        if (string.IsNullOrEmpty(HuoDongRoleConfig.ZiTaiId))
        {
            HuoDongRoleConfig.ZiTaiId = "Pose_default";
        }

        // A weapon value of -1 means the role shows no weapon.
        mHaveWeapon = HuoDongRoleConfig.weapon != -1;
    }

    async Task LoadRoleModel()
    {
        //加载角色
        string characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
        var mJinxCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId);
        // roleModel comes from the shared pool and is reparented and reset to an identity local
        // transform, so a reused object doesn't keep an old placement.
        roleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(mJinxCharacterData.characterPrefabName);
        roleModel.transform.parent = mUIView.ModelParent;
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localEulerAngles = Vector3.zero;
        roleModel.transform.localScale = Vector3.one;
        roleModel.SetActiveEx(true);
        // SwitchAnimationPlayerInUI and CharacterSpecialBoneCache are read from the model's first
        // child, and ModelNodeAttrs from the root.
        switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>(); //rolepage 动画
        switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
        modelNodeAttm = roleModel.GetComponent<ModelNodeAttrs>();
        characterSpecialBoneCache = roleModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();
        
    }

    async Task SetRoleShanZhi(int chanaracterId)
    {
        mShanZhiPartDatas = new List<IPartData>();
        // The list holds four equipment parts looked up by part ID, then hair looked up by equip
        // path. The loop applies them one at a time, awaiting each.
        mShanZhiPartDatas.Add(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HuoDongRoleConfig.equipment_0));
        mShanZhiPartDatas.Add(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HuoDongRoleConfig.equipment_1));
        mShanZhiPartDatas.Add(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HuoDongRoleConfig.equipment_2));
        mShanZhiPartDatas.Add(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(HuoDongRoleConfig.equipment_3));
        mShanZhiPartDatas.Add(JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByEquipPathId(HuoDongRoleConfig.hair));
        //设定外形
        for (int i = 0; i < mShanZhiPartDatas.Count; i++)
        {
            var part = mShanZhiPartDatas[i];
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, part);
            // If several parts allow bone control, the last one's visibility setting wins.
            if (part.CanControllSpecialBone)
            {
                mCanControllSpecialBone = true;
                mNeedShowShanZhiSpecialBoneGobj = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetNeedShowSpecialBoneGobj(part);
            }
        }
    }

    string SetRoleSkin(string characterId)
    {
        string goodListID = "";
        // With UserPlayerSetting, the player's own default skin is used and the face fields are
        // passed as null. Otherwise the config's skin is used with its eyes, mouth, yanying and
        // eyes2.
        if (UserPlayerSetting)
        {
            var mLuFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(characterId);
            ModelNodeAttrs.changeCharacterSkin(roleModel, mLuFeiData, null, null, null, null);
            goodListID = mLuFeiData.GoodListID;
        }
        else
        {
            var mLuFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(HuoDongRoleConfig.skin);
            ModelNodeAttrs.changeCharacterSkin(roleModel, mLuFeiData, HuoDongRoleConfig.eyes, HuoDongRoleConfig.mouth, HuoDongRoleConfig.yanying, HuoDongRoleConfig.eyes2);
            goodListID = mLuFeiData.GoodListID;
        }
        return goodListID;
    }

    async Task SetRoleWeapon(int chanaracterId)
    {
        // The first child of the weapon joint is toggled by mHaveWeapon, and InitRolePage only
        // calls this method when that flag is true. Part slot 6 receives the weapon ID as a
        // string.
        modelNodeAttm.TSMGWorldJoint.GetChild(0).SetActiveEx(mHaveWeapon);
        if (mHaveWeapon)
        {
            CurZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(HuoDongRoleConfig.weapon);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, 6, HuoDongRoleConfig.weapon.ToString());
        }
       
    }

    private void CheckShanZhiZiTai(bool needPlayQianZhi)
    {
        // The callback receives whether the weapon may show and toggles the weapon, DaoGuang and
        // Tuowei roots to match.
        modelNodeAttm.PlayShanZhiAnimator(HuoDongRoleConfig.ZiTaiId, HuoDongRoleConfig.weapon,
            canShowWeapon =>
            {
                modelNodeAttm.trsfRootWeapon.SetActiveEx(canShowWeapon);
                modelNodeAttm.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
                modelNodeAttm.trsfRootTuowei.SetActiveEx(canShowWeapon);
            }, needPlayQianZhi, mShanZhiPartDatas);
    }
    private void FinishQianZhiDongHua()
    {
        modelNodeAttm.FinishQianZhiDongHua();
    }

    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        if (!string.IsNullOrEmpty(HuoDongRoleConfig.AudioName))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayWeaponUIAudioHaveBGM(HuoDongRoleConfig.AudioName, HuoDongRoleConfig.AudioVo);
        }

        // The pose restarts only when coming from hidden, since OnReadyHideView clears mIsShowing,
        // while the audio plays on every call.
        if (!mIsShowing)
        {
            // Any running QianZhi animation is finished before the pose restarts with
            // needPlayQianZhi set to true.
            FinishQianZhiDongHua();
            CheckShanZhiZiTai(true);
        }
        mIsShowing = true;
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        FinishQianZhiDongHua();
        mIsShowing = false;
    }

    void ShowKvWin()
    {
        // Forces the model to idle before the KV window opens.
        switchAnimationPlayerInUI.objAnimator.Play("idle");
        kvWindow.ShowWindow(SetAndroidBackBtn);
    }

    void SetAndroidBackBtn()
    {
        mSetAndroidBackBtn?.Invoke();
    }

    void ClickRetryWeaponTryAnima()
    {
        if (CurZuoLuoData != null)
        {
            // Requires a weapon. The model is hidden while the try window shows, and its
            // visibility and the back-button handling are restored when the window closes.
            mUIView.ModelParent.SetActiveEx(false);
            var equipmentDic = mShanZhiPartDatas.ToDictionaryEx(x => x.PartType, x => x);
            JinxCommonPopup.jinxCommonPopupInstance.ShowLiBaoBannerTryWeaponWindow(equipmentDic, CurZuoLuoData, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(CurZuoLuoData.PartName), () =>
            {
                mUIView.ModelParent.SetActiveEx(true);
                SetAndroidBackBtn();
            });
        }
    }

    public void HideSpecialBone()
    {
        // Does nothing unless a loaded part allows bone control.
        if(!mCanControllSpecialBone)
        {
            return;
        }
        // One flag is shared by all parts, so every controllable part is shown or hidden together,
        // and part types outside the five cases are skipped.
        mNeedShowShanZhiSpecialBoneGobj = !mNeedShowShanZhiSpecialBoneGobj;
        for (int i = 0; i < mShanZhiPartDatas.Count; i++)
        {
            if (mShanZhiPartDatas[i].CanControllSpecialBone)
            {
                switch (mShanZhiPartDatas[i].PartType)
                {
                    case ZBPartType.YiFu:
                        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Top, mNeedShowShanZhiSpecialBoneGobj);
                        break;
                    case ZBPartType.ShouTao:
                        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Gloves, mNeedShowShanZhiSpecialBoneGobj);
                        break;
                    case ZBPartType.KuZi:
                        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Bottom, mNeedShowShanZhiSpecialBoneGobj);
                        break;
                    case ZBPartType.XieZi:
                        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Boots, mNeedShowShanZhiSpecialBoneGobj);
                        break;
                    case ZBPartType.FaXing:
                        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, mNeedShowShanZhiSpecialBoneGobj);
                        break;
                }
            }
        }
    }


}
