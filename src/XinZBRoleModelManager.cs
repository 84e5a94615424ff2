/*
 * Loads one character model from the object pool, dresses it in equipment parts and makeup, and
 * hands that same model and its BraControllerButton to whichever UI page needs them. InitRoleModel
 * must run first: it fills jinxModel and the cached components that almost every other method
 * dereferences. The animation switcher and bone cache sit on the model's first child, and
 * ModelNodeAttrs sits on its root. Page methods switch the animator controller and the first child
 * under TSMGWorldJoint, then give the model to the caller's changeParent callback for reparenting;
 * HuiShou puts the model and button back under modelParent. Part swaps run asynchronously through
 * JinxModeCompounder and are followed by reapplying a LuFei skin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class XinZBRoleModelManager : MonoBehaviour
{
    /// <summary>
    /// Home parent for both the model and the BraControllerButton; HuiShou returns them here after
    /// pages have reparented them.
    /// </summary>
    [SerializeField] private Transform modelParent;

    /// <summary>
    /// Pooled model instance. It stays null until the pool callback in LoadRoleModel runs, and
    /// InitRoleModel uses that null check so the model loads only once.
    /// </summary>
    private GameObject jinxModel;
    private BraControllerButton braController;
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    private ModelNodeAttrs modelNodeAttm;

    /// <summary>
    /// These properties look up their service through the factory on every access rather than
    /// caching it.
    /// </summary>
    private ZuoLuoManager zuoLuoDataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    private ShanZhiManager shanZhiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private AudioService audioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private CharacterSpecialBoneCache characterSpecialBoneCache;
    /// <summary>
    /// Character id passed to every JinxModeCompounder part change.
    /// </summary>
    private int mChanaracterId;

    public void InitRoleModel(string characterPrefabName, int chanaracterId)
    {
        // Once a model is loaded, later calls return here, so a different prefab name or character
        // id passed later is ignored.
        if (jinxModel != null)
        {
            return;
        }

        mChanaracterId = chanaracterId;
        LoadRoleModel(characterPrefabName);
        switchAnimationPlayerInUI.SetAnimationControllerToSuitPage();
    }

    public void HuiShou()
    {
        // Takes back the model and button that page methods handed out through changeParent.
        jinxModel.transform.SetParent(modelParent);
        braController.SetParent(modelParent);
    }

    //角色模型
    private void LoadRoleModel(string characterPrefabName)
    {
        // The fields below are set inside the pool callback, so they are available only after the
        // pool delivers the object.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, (gameobject) =>
        {
            jinxModel = gameobject;
            // Local position, rotation and scale are reset because a pooled object may come back
            // with values from its last use.
            jinxModel.transform.parent = modelParent;
            jinxModel.transform.localPosition = Vector3.zero;
            jinxModel.transform.localEulerAngles = Vector3.zero;
            jinxModel.transform.localScale = Vector3.one;
            jinxModel.SetActive(true);
            // Other methods rely on this layout: the animation switcher and bone cache are read
            // from the first child, and ModelNodeAttrs from the root.
            switchAnimationPlayerInUI =
                jinxModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            switchAnimationPlayerInUI.SetAnimationControllerToSuitPage();

            characterSpecialBoneCache = jinxModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();

            modelNodeAttm = jinxModel.GetComponent<ModelNodeAttrs>();
            // The button is created once under modelParent and then reused. On a later load it is
            // only bound to the new model, using the default LuFei's GoodListID.
            if (braController == null)
            {
                BraControllerButton.InstantiateButton(modelParent, (script) =>
                {
                    braController = script;
                    braController.SetOnControllRoleModels(jinxModel, roleService.GetCharacterDefaultLuFei().GoodListID, "", "");
                });
            }
            else
            {
                 braController.SetOnControllRoleModels(jinxModel, roleService.GetCharacterDefaultLuFei().GoodListID, "", "");
            }

            //角色装备部件
            RefreshJinxModel();
        });
    }

    /// <summary>
    /// Applies each part in turn, awaiting one before starting the next, then applies the default
    /// LuFei skin over the new parts. A null argument uses the default equipment from the ShanZhi
    /// service. As an async void method it returns to its caller at the first await and cannot be
    /// awaited.
    /// </summary>
    public async void  RefreshJinxModel(IDictionary<ZBPartType, IPartData> equipment = null)
    {
        IDictionary<ZBPartType, IPartData> equipments = equipment ?? shanZhiDataService.GetDefaultEquipmentParts();
        foreach (var item in equipments.Values)
        {
            await JinxModeCompounder.sharedModeCompounder()
                .ChangeTargetEquiptPart(jinxModel, mChanaracterId, item, false, false);
        }

        ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
    }

    public void SetBraControllerSkin(string skinGoodId = "")
    {
        braController.SetSkin(skinGoodId);
    }


    //关闭角色，并且重置位置到赛装备的位置
    public void HideRoleModel()
    {
        // Hides the model by moving it to local x = 10000 while keeping y and z, so it stays
        // active; ShowRoleModel sets x back to 0.
        var localPosition = jinxModel.transform.localPosition;
        jinxModel.transform.localPosition = new Vector3(10000, localPosition.y, localPosition.z);
    }

    public void ShowRoleModel()
    {
        var localPosition = jinxModel.transform.localPosition;
        jinxModel.transform.localPosition = new Vector3(0, localPosition.y, localPosition.z);
    }

    //播放装备部件所对应的动画
    public void PlayEquipPartDongHua(ZBPartType PartType)
    {
        // Random.Range with int arguments excludes the upper bound, so the clip is one of
        // MakeUpVo-1 to MakeUpVo-5. The voice plays even for a part type that has no animation.
        audioService.PlayYuYin($"MakeUpVo-{UnityEngine.Random.Range(1, 6)}");
        // YiFu plays part 0, ShouTao part 1, KuZi part 2, XieZi part 3 and FaXing part 4; any
        // other type plays no animation.
        switch (PartType)
        {
            case ZBPartType.YiFu:
                switchAnimationPlayerInUI.PlayPart0Animation();
                break;
            case ZBPartType.ShouTao:
                switchAnimationPlayerInUI.PlayPart1Animation();
                break;
            case ZBPartType.KuZi:
                switchAnimationPlayerInUI.PlayPart2Animation();
                break;
            case ZBPartType.XieZi:
                switchAnimationPlayerInUI.PlayPart3Animation();
                break;
            case ZBPartType.FaXing:
                switchAnimationPlayerInUI.PlayPart4Animation();
                break;
            default:
                return;
        }
    }

    private void PlayPart4Animation()
    {
        var randomManager = JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        randomManager.PlayYuYin($"MakeUpVo-{UnityEngine.Random.Range(1, 6)}");
    }

    public void SetRoleModelToEquipmentPage(Action<GameObject, BraControllerButton> changeParent)
    {
        switchAnimationPlayerInUI.SetAnimationControllerToSuitPage();
        // Hides the first child of TSMGWorldJoint for the suit page; the role and weapon pages
        // turn it back on.
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(false);

        changeParent?.Invoke(jinxModel, braController);
    }

    /// <summary>
    /// 试穿页面的模型设置同样设置为赛装备状
    /// </summary>
    public void SetRoleModelToEquipmentPageShiChuan(Action<GameObject, BraControllerButton> changeParent)
    {
        switchAnimationPlayerInUI.SetAnimationControllerToSuitPage();
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(false);

        changeParent?.Invoke(jinxModel, braController);
    }

    /// <summary>
    /// 试穿页面的模型设置播放角落动画
    /// </summary>
    public async void SetRoleModelToWeaponPageShiChuan(ZuoLuoData OnChoosedZuoLuo, Action<GameObject, BraControllerButton> changeParent)
    {
        switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);
        // changeParent runs only after part index 6 has been swapped to the chosen ZuoLuo's
        // prefab, so the receiver gets the model already holding it.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(jinxModel, mChanaracterId, 6,
                    OnChoosedZuoLuo.RoleModelEquipPrefabId, true, false);
        changeParent?.Invoke(jinxModel, braController);
    }

    public async void SetModelToLuFeiPagePage(Action<GameObject, BraControllerButton> changeParent)
    {
        switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);

        // Same steps as the weapon try-on page, but uses the default ZuoLuo.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(jinxModel, mChanaracterId, 6,
            zuoLuoDataService.GetDefaultZuoLuo().RoleModelEquipPrefabId, true, false);

        // A pending check is stopped before a new one starts, so repeated calls leave only one
        // check running.
        if (AnimatorCoroutine != null)
        {
            StopCoroutine(AnimatorCoroutine);
        }

        // changeParent runs right after the coroutine starts, so the ShanZhi check happens one
        // frame after the handover.
        AnimatorCoroutine = StartCoroutine(DelayCheckNeedPlayShanZhiAnimator());
        changeParent?.Invoke(jinxModel, braController);
    }

    private Coroutine AnimatorCoroutine;

    private IEnumerator DelayCheckNeedPlayShanZhiAnimator()
    {
        // Waits one frame before asking ModelNodeAttrs whether the ShanZhi animator should play.
        yield return null;
        modelNodeAttm.CheckNeedPlayShanZhiAnimator(FinishChangeZiTai, true);
    }

    /// <summary>
    /// Callback for the ShanZhi animator: shows or hides the weapon, DaoGuang and Tuowei roots
    /// together, using the same flag for all three.
    /// </summary>
    private void FinishChangeZiTai(bool canShowWeapon)
    {
        modelNodeAttm.trsfRootWeapon.SetActiveEx(canShowWeapon);
        modelNodeAttm.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
        modelNodeAttm.trsfRootTuowei.SetActiveEx(canShowWeapon);
    }

    public void SetModelToMakeup()
    {
        // Closes the pose first, then plays the "Show_makeup" state.
        CloseZiTai();
        switchAnimationPlayerInUI.objAnimator.Play("Show_makeup");
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(false);
    }

    public void CloseZiTai()
    {
        modelNodeAttm.FinishQianZhiDongHua();
        // Ends the current lead-in animation, then passes FinishChangeZiTai as the callback so the
        // weapon roots follow the result.
        modelNodeAttm.PlayShanZhiAnimator(null, -1, FinishChangeZiTai, true);
    }

    public void PlayWeaponTryAnimation(ZuoLuoData zuoLuo)
    {
        ShowWeaponTryAnimation(zuoLuo);
    }

    private void ShowWeaponTryAnimation(ZuoLuoData zuoLuo)
    {
        // XinZBManager delivers the DaoGuang prefab through a callback. It is attached under
        // trsfRootDaoGuang and, when it carries DaoGuangVectorControl, set to its JieSuan mode.
        XinZBManager.GetDaoGuangPerfeb(zuoLuo, (gameobject) =>
        {
            //播放刀光
            DaoGuangVectorControl temp =
                modelNodeAttm.trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(gameobject);
            if (temp != null)
            {
                temp.SetJieSuanDaoGuang();
            }
            else
            {
                Debug.LogError("刀光Prefab上没有挂DaoGuangVectorControl");
            }

            // StartPlayWeaponTry gets two callbacks. The sound callback plays any AttackAudio that
            // starts with "SFX_Attack" as "SFX_Attack1" (so "SFX_Attack3" plays "SFX_Attack1") and
            // plays other names as given. The end callback returns the DaoGuang object to the pool
            // and deactivates its root.
            jinxModel.transform.GetChild(0).GetComponent<WeaponPointChanger>().StartPlayWeaponTry(
                switchAnimationPlayerInUI.objAnimator,
                () => { audioService.PlayYinXiao(zuoLuo.AttackAudio.StartsWith("SFX_Attack") ? "SFX_Attack1" : zuoLuo.AttackAudio); },
                () =>
                {
                    //试穿页面没有特效
                    ObjectPool.DefaultObjectPool.returnObjectToPool(temp.gameObject);
                    modelNodeAttm.trsfRootDaoGuang.SetActiveEx(false);
                }
            );
        });
    }

    public void ReturnDaoGuang()
    {
        foreach (Transform tsDaoGuang in modelNodeAttm.trsfRootDaoGuang)
        {
            // The JieSuan object is shown again before the object goes back to the pool, so a
            // reused instance does not start with it hidden.
            tsDaoGuang.GetComponent<DaoGuangVectorControl>()?.ShowHideOnJieSuanGobj(true);
            ObjectPool.DefaultObjectPool.returnObjectToPool(tsDaoGuang.gameObject);
        }
    }

    public void HideWeaponTryAnima()
    {
        jinxModel.transform.GetChild(0).GetComponent<WeaponPointChanger>().StopWeaponTry();
    }

    public void ResetBraButton()
    {
        braController.StopAllAnimation();
    }

    public void SetBarButtonToMakeUpPage(Action<BraControllerButton> changeParent)
    {
        changeParent?.Invoke(braController);
    }

    public void SetBarButtonToRolePage(Action<BraControllerButton> changeParent)
    {
        changeParent?.Invoke(braController);
    }

    //重置角色朝向
    public void ResetRoleRotation()
    {
        switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>().ResetRotation();
    }

    public void OpenRoleMaterialsZCorrection()
    {
        JinxModeCompounder.sharedModeCompounder().OpenAllMaterialsZCorrection(jinxModel);
    }

    public void ResetRoleMaterialsZCorrection()
    {
        JinxModeCompounder.sharedModeCompounder().ResetAllMaterialsZCorrection(jinxModel);
    }

    /// <summary>
    /// Set while makeup shows the fixed hair, so that OnCloseMakeUp knows it must restore the
    /// default hair.
    /// </summary>
    private bool CloseMakeUpNeedResetHair = false;    

    public void MakeUpChangeHair(LuFeiData luFeiData,  ILuFeiDetailData EyeBalls1, ILuFeiDetailData Mouth2, ILuFeiDetailData EyeShadow0)
    {
        CloseMakeUpNeedResetHair = true;
        // The swap skips its own skin refresh because the next line applies the skin with the
        // detail overrides. Because RefreshSingleJinxModel returns at its first await, that next
        // line runs before the hair swap finishes.
        RefreshSingleJinxModel(ZBPartType.FaXing, "h01_4", false);         
        ModelNodeAttrs.changeCharacterSkin(jinxModel, luFeiData,EyeBalls1,Mouth2,EyeShadow0);
    }

    public void MakeUpResetHair(LuFeiData luFeiData,  ILuFeiDetailData EyeBalls1 = null, ILuFeiDetailData Mouth2 = null, ILuFeiDetailData EyeShadow0 = null)
    {
        CloseMakeUpNeedResetHair = false;
        RefreshSingleJinxModel(ZBPartType.FaXing, "", false);         
        ModelNodeAttrs.changeCharacterSkin(jinxModel, luFeiData, EyeBalls1,Mouth2,EyeShadow0);
    }

    public void OnCloseMakeUp(bool NeedRefreshLuFei)
    {
        // Restores hair only when MakeUpChangeHair changed it and MakeUpResetHair has not already
        // put it back.
        if (CloseMakeUpNeedResetHair)
        {
            CloseMakeUpNeedResetHair = false;
            RefreshSingleJinxModel(ZBPartType.FaXing, "", false);
        }

        if (NeedRefreshLuFei)
        {
            ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
        }
    }

    private async void RefreshSingleJinxModel(ZBPartType partType, string partId = "", bool NeedRefreshLuFei = true)
    {
        // A null or empty partId falls back to the default part's prefab id for that slot; the
        // ZBPartType value cast to int is the slot index.
        if (String.IsNullOrEmpty(partId))
        {
            partId = shanZhiDataService.GetDefaultEquipmentParts()[partType].RoleModelEquipPrefabId;
        }

        await JinxModeCompounder.sharedModeCompounder()
            .ChangeTargetEquiptPart(jinxModel, mChanaracterId, (int) partType, partId, false, false);

        if (NeedRefreshLuFei)
        {
            ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
        }
    }

    public void CloseMakeUpIdle()
    {
        // Turns the first child of TSMGWorldJoint back on and runs the ShanZhi check again, with
        // FinishChangeZiTai toggling the weapon roots.
        modelNodeAttm.TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);
        modelNodeAttm.CheckNeedPlayShanZhiAnimator(FinishChangeZiTai, true);
    }

    //更改角色妆容
    public void ChangeRoleLuFei(LuFeiData data, bool playAnima = false, bool playAudio = false)
    {
        ModelNodeAttrs.changeCharacterSkin(jinxModel, data);

        if (playAnima)
        {
            // Starts the state on layer 0 at normalized time 0, so the animation plays from the
            // beginning even if it is already playing.
            switchAnimationPlayerInUI.objAnimator.Play(roleService.GetRandomLuFeiChangeAnima(), 0, 0f);
        }

        if (playAudio)
        {
            audioService.PlayYuYin($"MakeUpVo-{UnityEngine.Random.Range(1, 6)}");
        }
    }
    
    //更改角色妆容T细节
    public void ChangeRoleLuFeiDetail(ILuFeiDetailData data, bool playAnima = false, bool playAudio = false)
    {
        switch (data.DetailType)
        {
            case LuFeiDetailType.EyeShadow:
                ModelNodeAttrs.changeCharacteraEyeShadow(jinxModel, data);
                break;
            case LuFeiDetailType.EyeBall:
                var YiTongManager = JinxServiceFactory.SharedJinxServiceFactory().GetYiTongDataManager();
                bool isProgress = YiTongManager.IsOpenYiTong();

                // When YiTong is not open, both conditions are true and both eyes change. When it
                // is open, CONTROL_LEFT true changes only the left eye and false changes only the
                // right.
                if (!isProgress || YiTongDataManager.CONTROL_LEFT)
                {
                    ModelNodeAttrs.changeCharacterLeftEyesBall(jinxModel, data);
                }

                if (!isProgress || !YiTongDataManager.CONTROL_LEFT)
                {
                    ModelNodeAttrs.changeCharacterRightEyesBall(jinxModel, data);
                }

                break;
            case LuFeiDetailType.Mouth:
                ModelNodeAttrs.changeCharacterMouth(jinxModel, data);
                break;
        }

        if (playAnima)
        {
            switchAnimationPlayerInUI.objAnimator.Play(data.AnimatorName, 0, 0f);
        }

        if (playAudio)
        {
            audioService.PlayYuYin($"MakeUpVo-{UnityEngine.Random.Range(1, 6)}");
        }
    }

    //更改角色衣服
    public void ChangePart(IPartData partData, bool delay = true)
    {
        // The delayed path restarts its coroutine on each call, so several calls before the next
        // fixed update end up as one swap using the last part.
        if (delay)
        {
            if (ChangePartCoroutine != null)
            {
                StopCoroutine(ChangePartCoroutine);
            }

            ChangePartCoroutine = StartCoroutine(WaitRefreshJinxModel(partData));
        }
        else
        {
            RefreshSingleJinxModel(partData.PartType, partData.RoleModelEquipPrefabId);
            // RefreshSingleJinxModel returns at its first await, so this skin is applied before
            // the swap finishes; the method applies the skin again once the swap is done.
            ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
        }
    }

    private Coroutine ChangePartCoroutine;

    private System.Collections.IEnumerator WaitRefreshJinxModel(IPartData part)
    {
        // Waits for the next fixed update, which gives later ChangePart calls a chance to replace
        // this coroutine.
        yield return new WaitForFixedUpdate();
        RefreshSingleJinxModel(part.PartType, part.RoleModelEquipPrefabId);
        ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
    }

    //更改角色碰撞体
    public void EnableModelCollider(bool _enabled)
    {
        GameobjectRotationControl roteControll = switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>();
        roteControll.ResetRotation();
        // Resets the rotation first. Enabled passes limits 0 and 0 and a collider radius of 0.27;
        // disabled passes -45 and 45 and a radius of 0.2.
        roteControll.SetLimitRote(_enabled ? 0 : -45, _enabled ? 0 : 45);
        switchAnimationPlayerInUI.GetComponent<CapsuleCollider>().radius = _enabled ? 0.27f : 0.2f;
    }

    public void SetNeedShowShanZhiSpecialBoneGobj(IPartData partData, bool needShow)
    {
        // The flag is stored in the ShanZhi service for every part type, but only the five listed
        // types toggle cached bones: YiFu Top, ShouTao Gloves, KuZi Bottom, XieZi Boots, FaXing
        // Hair.
        shanZhiDataService.SetNeedShowSpecialBoneGobj(partData, needShow);
        switch (partData.PartType)
        {
            case ZBPartType.YiFu:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Top, needShow);
                break;
            case ZBPartType.ShouTao:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Gloves, needShow);
                break;
            case ZBPartType.KuZi:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Bottom, needShow);
                break;
            case ZBPartType.XieZi:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Boots, needShow);
                break;
            case ZBPartType.FaXing:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, needShow);
                break;
        }
    }

    public async void SetNeedShowShanZhiSiWa(IPartData KuZi, IPartData XieZi, bool needShow)
    {
        // Only KuZi carries the SiWa flag, yet KuZi and then XieZi are both rebuilt before the
        // default skin is applied again.
        shanZhiDataService.SetNeedShowSiWa(KuZi, needShow);

        await JinxModeCompounder.sharedModeCompounder()
            .ChangeTargetEquiptPart(jinxModel, mChanaracterId, KuZi, false, false);
        await JinxModeCompounder.sharedModeCompounder()
            .ChangeTargetEquiptPart(jinxModel, mChanaracterId, XieZi, false, false);

        ModelNodeAttrs.changeCharacterSkin(jinxModel, roleService.GetCharacterDefaultLuFei());
    }

    public void SetRoleModelToYuShePage(Action<GameObject> changeParent)
    {
        // Hands over only the model; the BraControllerButton stays where it is.
        changeParent?.Invoke(jinxModel);
    }
}
