/*
 * Shows a role model in a UI panel, dressed from a BuildRoleModelInfo, with buttons for weapon
 * try-out, special bones and stockings. The caller must first await InitModelDisplay, which gets
 * the model and the BraController from the view; only then can SetRoleModelInfo be called, because
 * it skins the controller without a null check. ShowModelDisplay then awaits RefreshModelDisplay,
 * whose SetModel dresses the model before the view is shown. SetModel fills mAllPartData and the
 * weapon, special-bone and stocking fields, which the click handlers later read and flip.
 * CloseWindow runs the close callback once, calls Reset and hides the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class RoleModelDisplayController : ViewModeBase<RoleModelDisplayUIView>
{
    /// <summary>
    /// Looked up from the service factory again on every access; no instance is cached.
    /// </summary>
    private ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private BuildRoleModelInfo roleInfo;
    /// <summary>
    /// Set by SetRoleModelInfo; when true, SetModel also attaches the trail prefab for an armed
    /// role.
    /// </summary>
    private bool PlayWeaponTryInShow;

    private System.Action OnClickGetButtonNeedHideWindow;
    private System.Action OnCloseWindow;
    
    private GameObject roleModel;
    private ModelNodeAttrs modelNodeAttm;
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    /// <summary>
    /// Weapon data that SetModel looks up from roleInfo.weapon; ShowWeaponTryAnimation reads its
    /// attack audio, and OnRest clears it.
    /// </summary>
    private ZuoLuoData CurZuoLuoData;

    private WeaponPointChanger weaponPointChanger;
    
    private Dictionary<ZBPartType, IPartData> mAllPartData;        // 角色当前装备
    private LuFeiData dbskin;                                   // 鲁菲皮肤
    private CharacterSpecialBoneCache characterSpecialBoneCache;
    /// <summary>
    /// Starts true, is replaced from the manager only when the hair can control special bones, and
    /// is flipped by HideSpecialBone.
    /// </summary>
    private bool mNeedShowShanZhiSpecialBoneGobj = true;

    private BraControllerButton BraController;
    /// <summary>
    /// SetModel sets this back to true, then takes it from the manager for the KuZi part if any
    /// part is a stocking part; OnClickShowSiWa flips it.
    /// </summary>
    private bool NeedShowShanZhiSiWa = true;
    /// <summary>
    /// Guards InitModelDisplay while it awaits the view, so an overlapping call does not load a
    /// second model.
    /// </summary>
    private bool isOnInit;
    
    private Action onClickNext;
    private Action onClickPre;
    
    /// <summary>
    /// The view is shown only after the model has been dressed, and JuhuaHide undoes the JuhuaShow
    /// made in InitModelDisplay.
    /// </summary>
    public async void ShowModelDisplay(Action onClickNext = null, Action onClickPre = null)
    {
        await RefreshModelDisplay();

        JinxCommonPopup.JuhuaHide();
        
        this.onClickNext = onClickNext;
        this.onClickPre = onClickPre;
        
        ShowView(true);
        // Next and previous buttons appear only for callbacks that were actually passed.
        mUIView.ShowNextButton(onClickNext != null);
        mUIView.ShowPreButton(onClickPre != null);
    }

    public async Task RefreshModelDisplay()
    {
        // With no role info the controller only gets the bare model and no parts are changed;
        // ShowModelDisplay still shows the view.
        if (roleInfo == null)
        {
            BraController?.SetOnControllRoleModels(roleModel);
            return;
        }
        // 胸饰
        BraController?.SetOnControllRoleModels(roleModel, roleInfo.skin);
        await SetModel(roleModel, roleInfo);
    }

    public async Task InitModelDisplay()
    {
        JinxCommonPopup.JuhuaShow();
        HideView();
        // Both objects are reloaded if either is missing; a leftover half of the pair is destroyed
        // first, so the pair always comes from the view together.
        if (roleModel == null || BraController == null)
        {
            // An overlapping call returns at once without waiting for the first load, but only
            // after JuhuaShow and HideView have already run.
            if (isOnInit == true) return;
            isOnInit = true;
            
            if (roleModel != null)
            {
                Destroy(roleModel.gameObject);
            }

            if (BraController != null)
            {
                Destroy(BraController.gameObject);
            }

            roleModel = await mUIView.GetRoleModel();
            BraController = await mUIView.GetBraControllerButton();
            
            isOnInit = false;
        }
    }
    
    /// <summary>
    /// HideWeaponTryAnima must run before weaponPointChanger is set to null, because it only stops
    /// the try-out through that field.
    /// </summary>
    protected override void OnRest()
    {
        OnClickGetButtonNeedHideWindow = null;
        HideWeaponTryAnima();
        CurZuoLuoData = null;
        weaponPointChanger = null;
        onClickNext = null;
        onClickPre = null;
    }

    protected override void OnAfterShowView()
    {
        // Audio plays only when role info exists and names a clip.
        if (roleInfo!=null && !string.IsNullOrEmpty(roleInfo.AudioName))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayAudioDelayResuceBGM(roleInfo.AudioName,roleInfo.AudioVo,"BGM_UIJinx");
        }
        
        // 广告
        QiXunADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void SetOnCloseWindow(System.Action callBack)
    {
        OnCloseWindow = callBack;
    }
    
    /// <summary>
    /// BraController is used without a null check, so InitModelDisplay must already have finished.
    /// The controller is skinned here, and the model itself is dressed later, in
    /// RefreshModelDisplay.
    /// </summary>
    public void SetRoleModelInfo(BuildRoleModelInfo _roleInfo, bool needTryWeapon = false)
    {
        roleInfo = _roleInfo;
        PlayWeaponTryInShow = needTryWeapon;
        BraController.SetSkin(_roleInfo.skin, _roleInfo.eyes, _roleInfo.mouth, _roleInfo.yanying, "");
    }

    public void SetSuitName(string suitName)
    {
        mUIView.SetSuitName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(suitName));
    }
    public void SetIcon(string iconName)
    {
        // An empty name and an unknown sprite name both hide the icon object.
        if (string.IsNullOrEmpty(iconName))
        {
            mUIView.ShowGobjIcon(false);
            return;
        }
        
        var Icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(iconName);
        if (Icon == null)
        {
            mUIView.ShowGobjIcon(false);
            return;
        }
        
        mUIView.ShowGobjIcon(true);
        mUIView.SetIconSprite(Icon.PrePath);
    }
    public void SetIntro(string intro)
    {
        mUIView.SetIntro(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(intro));
    }

    public void CloseWindow()
    {
        // The callback is cleared after it runs, so a second CloseWindow does not call it again
        // until SetOnCloseWindow sets a new one.
        if (OnCloseWindow != null )
        {
            OnCloseWindow();
            OnCloseWindow = null;
        }
        
        Reset();
        HideView();
    }
    
    /// <summary>
    /// Each equipment slot (0 to 3 map to YiFu, ShouTao, KuZi, XieZi) and the hair are applied one
    /// after another and awaited in turn. The results go into a fresh mAllPartData. isSiWa becomes
    /// true if any of these five parts is a stocking part.
    /// </summary>
    private async Task SetModel(GameObject _roleMode, BuildRoleModelInfo _roleInfo)
    {
        bool isSiWa = false;
        var chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Passed as true to every part change here; OnClickShowSiWa passes false when it
        // re-applies parts.
        const bool isFromRankPlayinfo = true;
        mAllPartData = new Dictionary<ZBPartType, IPartData>();
            
        var mYiFuData = mShanZhiManager.GetPartDataByPartId(_roleInfo.equipment_0);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, mYiFuData, isFromRankPlayinfo);
        mAllPartData.Add(ZBPartType.YiFu, mYiFuData);
        if (mYiFuData.isSiWa) 
            isSiWa = true;
            
        var mShouTaoData = mShanZhiManager.GetPartDataByPartId(_roleInfo.equipment_1);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, mShouTaoData, isFromRankPlayinfo);
        mAllPartData.Add(ZBPartType.ShouTao, mShouTaoData);
        if (mShouTaoData.isSiWa) 
            isSiWa = true;
            
        var mKuZiData = mShanZhiManager.GetPartDataByPartId(_roleInfo.equipment_2);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, mKuZiData, isFromRankPlayinfo);
        mAllPartData.Add(ZBPartType.KuZi, mKuZiData);
        if (mKuZiData.isSiWa) 
            isSiWa = true;

        var mXieZiData = mShanZhiManager.GetPartDataByPartId(_roleInfo.equipment_3);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, mXieZiData, isFromRankPlayinfo);
        mAllPartData.Add(ZBPartType.XieZi, mXieZiData);
        if (mXieZiData.isSiWa) 
            isSiWa = true;

        var mHairData = mShanZhiManager.GetPartDataByEquipPathId(_roleInfo.hair);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, mHairData, isFromRankPlayinfo);
        mAllPartData.Add(ZBPartType.FaXing, mHairData);
        if (mHairData.isSiWa) 
            isSiWa = true;
        
        // The special-bone flag changes only for hair that supports it; otherwise it keeps its
        // earlier value.
        if (mHairData.CanControllSpecialBone)
        {
            mNeedShowShanZhiSpecialBoneGobj = mShanZhiManager.GetNeedShowSpecialBoneGobj(mHairData);
        }
        modelNodeAttm = _roleMode.GetComponent<ModelNodeAttrs>();

        // These components are taken from the model's first child, so that child must exist.
        characterSpecialBoneCache = _roleMode.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();

        switchAnimationPlayerInUI = _roleMode.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
        // An empty weapon string means the role holds no weapon, which decides the animation setup
        // and the branch below.
        var needCreateDownAni = string.IsNullOrEmpty(_roleInfo.weapon);
        switchAnimationPlayerInUI.SetAnimationControllerToRankPage(needCreateDownAni);
        
        if (!needCreateDownAni)
        {
            mUIView.ShowWeaponTryBtn(true);
            
            weaponPointChanger = _roleMode.transform.GetChild(0).GetComponent<WeaponPointChanger>();
            // int.Parse throws on a weapon string that is not a whole number; for example, "12"
            // gives weapon id 12.
            CurZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(_roleInfo.weapon));
            modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleMode, chanaracterId, 6, _roleInfo.weapon ,isFromRankPlayinfo);

            if (PlayWeaponTryInShow)
            {
                // The trail prefab arrives through a callback and is attached under
                // trsfRootDaoGuang; an error is logged if it lacks DaoGuangVectorControl.
                XinZBManager.GetDaoGuangPerfeb(CurZuoLuoData, (Gobj) =>
                {
                    DaoGuangVectorControl trail = modelNodeAttm.trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(Gobj);
                    if (trail != null)
                    {
                        trail.SetJieSuanDaoGuang();
                    }
                    else
                    {
                        Debug.LogError("刀光Prefab上没有挂DaoGuangVectorControl");
                    }
                });
            }
        }
        else
        {
            mUIView.ShowWeaponTryBtn(false);
            modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(false);
        }

        // 换皮
        if (string.IsNullOrEmpty(_roleInfo.skin))
            dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei("");
        else
            dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(_roleInfo.skin);

        // dbskin is the default entry when skin is empty and is otherwise looked up by skin id;
        // OnClickShowSiWa re-applies it after swapping parts.
        ModelNodeAttrs.changeCharacterSkin(_roleMode, dbskin, _roleInfo.eyes, _roleInfo.mouth, _roleInfo.yanying, _roleInfo.eyes2);
        
        // 紫泰
        var goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_roleInfo.ziTaiId);
        // Missing goods info leaves the ZiTai text empty.
        mUIView.SetZiTai(goodsInfo == null ? "" : JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName));
        // 紫泰动画
        var characterWeaponId = string.IsNullOrEmpty(_roleInfo.weapon)?-1:int.Parse(_roleInfo.weapon);
        // The weapon id is -1 without a weapon. The callback shows or hides the weapon, trail and
        // tuowei roots together, according to the flag it receives.
        modelNodeAttm.PlayShanZhiAnimator(_roleInfo.ziTaiId, characterWeaponId, (bool canShowWeapon) =>
        {
            modelNodeAttm.trsfRootWeapon.SetActiveEx(canShowWeapon);
            modelNodeAttm.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
            modelNodeAttm.trsfRootTuowei.SetActiveEx(canShowWeapon);
        }, true, mAllPartData.Values.ToList());

        mUIView.ShowSpecialBoneBtn(mHairData.CanControllSpecialBone);
        NeedShowShanZhiSiWa = true;
        
        if (isSiWa)
        {
            // Only the KuZi part's setting decides the starting stocking state, even when the
            // stocking flag came from another part.
            NeedShowShanZhiSiWa = mShanZhiManager.GetNeedShowSiWa(mKuZiData);
        }
        
        mUIView.ShowGobjSiWaBtn(isSiWa);
    }

    public void SetClickGetButtonCallBack(System.Action callBack)
    {
        OnClickGetButtonNeedHideWindow = callBack;
    }

    public void ShowGetButton(bool NeedShow)
    {
        mUIView.ShowGetButton(NeedShow);
        // The get button and the controller are never shown together: showing one hides the other.
        if (NeedShow)
            BraController?.DoHide();
        else
            BraController?.DoShow();
    }
    
    private void ClickGetButton()
    {
        // Does nothing if SetClickGetButtonCallBack has not been given a callback.
        if (OnClickGetButtonNeedHideWindow != null)
        {
            OnClickGetButtonNeedHideWindow();
        }
    }
    
    private void ClickRetryWeaponTryAnima()
    {
        // 为了防止 角色存在转动的时候发生试播武器得情况
        switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>().ResetRotation();

        HideWeaponTryAnima();
        PlayWeaponTry();
    }

    private void PlayWeaponTry()
    {
        // roleInfo must be set here; no try-out runs without a weapon.
        if (string.IsNullOrEmpty(roleInfo.weapon))
            return;
        
        System.String methodName = "ShowWeaponTryAnimation";
        // Stopping by the same string name before starting keeps at most one copy of this
        // coroutine running.
        StopCoroutine(methodName);
        StartCoroutine(methodName);
    }
    
    IEnumerator ShowWeaponTryAnimation()
    {
        // Waits one frame before starting the try-out.
        yield return null;
        weaponPointChanger.StartPlayWeaponTry(switchAnimationPlayerInUI.objAnimator, () =>
        {
            // Any attack clip whose name starts with "SFX_Attack" is played as "SFX_Attack1"; for
            // example, "SFX_Attack3" plays "SFX_Attack1", and other names play as they are.
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao(CurZuoLuoData.AttackAudio.StartsWith("SFX_Attack") ? "SFX_Attack1" : CurZuoLuoData.AttackAudio);
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("GongjiVo_2");
        }, () =>
        {
            modelNodeAttm.trsfRootDaoGuang.SetActiveEx(false);
        });
    }

    public void HideWeaponTryAnima()
    {
        // The field is null before an armed role is shown and after OnRest, and then this does
        // nothing.
        if (weaponPointChanger != null)
        {
            weaponPointChanger.StopWeaponTry();
        }
    }
    
    /// <summary>
    /// 控制显示和隐藏贴图
    /// </summary>
    public void HideSpecialBone()
    {
        // SetModel must have filled mAllPartData first; hair without special-bone control ignores
        // the toggle.
        if (!mAllPartData[ZBPartType.FaXing].CanControllSpecialBone) return;

        mNeedShowShanZhiSpecialBoneGobj = !mNeedShowShanZhiSpecialBoneGobj;
        characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair,mNeedShowShanZhiSpecialBoneGobj);
    }
    
    /// <summary> 试穿丝袜（黑、白丝、无丝袜） </summary>
    protected async void OnClickShowSiWa()
    {
        if (roleModel == null) return;

        // The state is flipped once and applied to every stocking part. Each such part is saved to
        // the manager and re-applied, together with the part named by its NeeCheckPart (which must
        // be a key in mAllPartData); then the skin is re-applied.
        NeedShowShanZhiSiWa = !NeedShowShanZhiSiWa;
        foreach (var partData in mAllPartData.Values)
        {
            if (!partData.isSiWa) continue;
        
            mShanZhiManager.SetNeedShowSiWa(partData, NeedShowShanZhiSiWa);
            
            var chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, partData, false);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, mAllPartData[partData.NeeCheckPart], false);
            ModelNodeAttrs.changeCharacterSkin(roleModel, dbskin);
        }
    }

    private void OnClickNext()
    {
        // Does nothing when no callback was passed to ShowModelDisplay.
        onClickNext?.Invoke();
    }
    
    private void OnClickPre()
    {
        onClickPre?.Invoke();
    }
}
