/*
 * Previews a mount item on the default character inside a banner window, then plays a looping
 * weapon try-out animation with its blade effect. ShowWeaponTrytWindow keeps the window hidden
 * while it loads or reuses the pooled character model, dresses it, attaches the blade-effect
 * prefab and stores the item. Only then does it reveal the window and start the
 * ShowWeaponTryAnimation coroutine. The model, its components and the stored item are shared by
 * the animation, retry and close paths, so ShowWeaponTrytWindow must have run first. CloseWindow
 * returns the effects to the pool, stops the try-out and hands control back through the stored
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;

//皮肤促销试用界面
public class LiBaoBannerTryWeaponWindow : MonoBehaviour
{
    /// <summary>
    /// Pooled character models are parented here at its origin.
    /// </summary>
    [SerializeField] Transform ModelParent;
    [SerializeField] Transform BraButtonParent;
    [SerializeField] UILabel labName;

    GameObject mModel;
    BraControllerButton mBraController;
    WeaponPointChanger weaponPointChanger;
    ModelNodeAttrs modelNodeAttm;
    ZuoLuoData CurZuoLuoData;
    SwitchAnimationPlayerInUI switchAnimationPlayerInUI;

    Action mOnCloseTryWindow;

    ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    public async Task ShowWeaponTrytWindow(IList<IPartData> shanZhiParts, ZuoLuoData zuoLuo, string targetName, Action onCloseTryWindow)
    {
        // The window stays inactive until the model, every part and the blade effect are in place,
        // so partial dressing is not shown.
        gameObject.SetActive(false);
        await LoadRoleModel();

        mOnCloseTryWindow = onCloseTryWindow;
        // A null list means "wear the defaults": the values of the default equipment map are used
        // instead.
        if (shanZhiParts == null)
        {
            shanZhiParts = mShanZhiManager.GetDefaultEquipmentParts().Values.ToList();
        }
        labName.SetTextEx(targetName);
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        // Each part is awaited before the next, so parts are applied strictly in list order.
        for (int i = 0; i < shanZhiParts.Count; i++)
        {
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, shanZhiParts[i]);
        }
        // The item goes into part index 6 after the other parts, keyed by its UniqueIdInt as a
        // string, so no earlier part overrides it.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, 6, zuoLuo.UniqueIdInt.ToString(), true);
        // The default skin is reapplied after all part changes.
        ModelNodeAttrs.changeCharacterSkin(mModel, mRoleService.GetCharacterDefaultLuFei(), null, null, null, null);

        CurZuoLuoData = zuoLuo;

        GameObject perfeb = await XinZBManager.GetDaoGuangPerfeb(zuoLuo.DaoGuangConfig);
        // The prefab becomes a child of trsfRootDaoGuang, and ReturnDaoGuang later sends every
        // child there back to the pool.
        var daoGuang = modelNodeAttm.trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(perfeb, true);
        if (daoGuang != null)
        {
            daoGuang.SetJieSuanDaoGuang();
        }

        gameObject.SetActive(true);

        // Must follow the CurZuoLuoData assignment, because the attack callback reads its
        // AttackAudio.
        PlayWeaponTry();

        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }
    async Task LoadRoleModel()
    {
        // The model is loaded once and cached, so later calls reuse the same model and controller
        // button.
        if (mModel != null)
        {
            return;
        }
        string characterId = mRoleService.GetDefaultCharacter().characterId;
        JinxCharacterData data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId);
        mModel = await GetRoleModelObj(data.characterPrefabName);
        // The first child of the model root carries the animator wrapper and the weapon point
        // changer.
        switchAnimationPlayerInUI = mModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
        switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
        switchAnimationPlayerInUI.objAnimator.Play("idle");
        modelNodeAttm = mModel.GetComponent<ModelNodeAttrs>();
        weaponPointChanger = mModel.transform.GetChild(0).GetComponent<WeaponPointChanger>();
        mBraController = await BraControllerButton.InstantiateButton(BraButtonParent);
        LuFeiData luFeiData = mRoleService.GetCharacterDefaultLuFei();
        ModelNodeAttrs.changeCharacterSkin(mModel, luFeiData, null, null, null, null);
        mBraController.SetOnControllRoleModels(mModel);
    }

    async Task<GameObject> GetRoleModelObj(string characterPrefabName)
    {
        // The pooled object is reset to ModelParent's origin with zero rotation and unit scale,
        // whatever state it was pooled in.
        GameObject target = await ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName);
        target.transform.parent = ModelParent;
        target.transform.localPosition = Vector3.zero;
        target.transform.localEulerAngles = Vector3.zero;
        target.transform.localScale = Vector3.one;
        target.SetActive(true);
        return target;
    }
    void ClickRetryWeaponTryAnima()
    {
        // Resets the user's drag rotation before the animation restarts.
        switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>().ResetRotation();

        weaponPointChanger.StopWeaponTry();
        PlayWeaponTry();
    }
    void PlayWeaponTry()
    {
        string coroutineName = "ShowWeaponTryAnimation";
        // Stopping by the same string name used to start it ends any running copy, so repeated
        // calls restart rather than stack.
        StopCoroutine(coroutineName);
        StartCoroutine(coroutineName);
    }
    IEnumerator ShowWeaponTryAnimation()
    {
        // Waits one frame before enabling the effect root.
        yield return null;
        modelNodeAttm.trsfRootDaoGuang.SetActiveEx(true);
        weaponPointChanger.StartPlayWeaponTry(switchAnimationPlayerInUI.objAnimator, () =>
        {
            // Any AttackAudio starting with "SFX_Attack", such as "SFX_Attack3", plays
            // "SFX_Attack1". Any other name plays unchanged.
            mAudioService.PlayYinXiao(CurZuoLuoData.AttackAudio.StartsWith("SFX_Attack") ? "SFX_Attack1" : CurZuoLuoData.AttackAudio);
            mAudioService.PlaytAudio("GongjiVo_2");
        }, () =>
        {
            // The second callback hides the effect root again.
            modelNodeAttm.trsfRootDaoGuang.SetActiveEx(false);
        });
    }
    void ReturnDaoGuang()
    {
        foreach (Transform tran in modelNodeAttm.trsfRootDaoGuang)
        {
            // The null-conditional lets children without a DaoGuangVectorControl still be returned
            // to the pool.
            tran.GetComponent<DaoGuangVectorControl>()?.ShowHideOnJieSuanGobj(true);
            ObjectPool.DefaultObjectPool.returnObjectToPool(tran.gameObject);
        }
    }
    void CloseWindow()
    {
        // Effects are returned and the try-out stopped before the caller's callback runs and the
        // window hides.
        ReturnDaoGuang();
        weaponPointChanger.StopWeaponTry();
        mOnCloseTryWindow?.Invoke();
        gameObject.SetActive(false);
    }
}
