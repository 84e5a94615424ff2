/*
 * Shows a preview of the default character model, dresses it with equipment parts and a ZuoLuoData
 * item, and plays a weapon trial animation with sound and a DaoGuang effect. InitWeaponTrytWindow
 * must finish first, because it loads the model and caches the components that every other method
 * uses. SetRoleEquip must run before ShowWeaponTrytWindow, since the trial's audio callback reads
 * CurZuoLuoData. CloseWindow returns the spawned effects to the pool, stops the trial, invokes the
 * stored callback and hides the window.
 */
using BrireRel;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class HieDongWeaponTryWindow : MonoBehaviour
{
    /// <summary>
    /// These expression-bodied properties fetch the service from the factory on every access rather
    /// than caching it.
    /// </summary>
    ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    [SerializeField] private Transform ModelParent;
    [SerializeField] private Transform BraButtonParent;
    [SerializeField] private UILabel labName;

    private GameObject mModel;
    private BraControllerButton mBraController;
    private WeaponPointChanger weaponPointChanger;
    private ModelNodeAttrs modelNodeAttm;
    private ZuoLuoData CurZuoLuoData;
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    /// <summary>
    /// Stored by ShowWeaponTrytWindow and invoked by CloseWindow.
    /// </summary>
    private System.Action mOnCloseTryWindow;

    public async Task InitWeaponTrytWindow()
    {
        await LoadRoleModel();
    }

    public async Task SetRoleEquip(Dictionary<ZBPartType, IPartData> shanZhiParts, ZuoLuoData zuoLuo, string targetName)
    {
        labName.SetTextEx(targetName);

        // A null dictionary falls back to the default parts. An empty one skips the loop, so only
        // slot 6 changes.
        if (shanZhiParts == null)
        {
            shanZhiParts = mShanZhiManager.GetDefaultEquipmentParts();
        }

        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        foreach (var part in shanZhiParts.Values)
        {
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, part, false, false);
        }
        // The zuoLuo item goes into part slot 6, keyed by its integer unique id as a string, so
        // zuoLuo must not be null.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, 6, zuoLuo.UniqueIdInt.ToString(), true, false);

        ModelNodeAttrs.changeCharacterSkin(mModel, mRoleService.GetCharacterDefaultLuFei(""));

        CurZuoLuoData = zuoLuo;
        var DaoGuang = await XinZBManager.GetDaoGuangPerfeb(zuoLuo.DaoGuangConfig);
        // Each call adds another child under trsfRootDaoGuang. ShowWeaponTryAnimation toggles that
        // root, and ReturnDaoGuang empties it.
        var DoaGuangControll = modelNodeAttm.trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(DaoGuang);
        if (DoaGuangControll != null)
        {
            DoaGuangControll.SetJieSuanDaoGuang();
        }
    }

    public void ShowWeaponTrytWindow(System.Action onCloseTryWindow)
    {
        mOnCloseTryWindow = onCloseTryWindow;

        gameObject.SetActive(true);
        // The role-page controller and the idle state are set before the trial coroutine starts.
        switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
        switchAnimationPlayerInUI.objAnimator.Play("idle");
        PlayWeaponTry();
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    async Task LoadRoleModel()
    {
        string id = mRoleService.GetDefaultCharacter().characterId;
        JinxCharacterData chacharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(id);
        mModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(chacharacterData.characterPrefabName, null, null);
        mModel.transform.parent = ModelParent;
        mModel.transform.localPosition = Vector3.zero;
        mModel.transform.localEulerAngles = Vector3.zero;
        mModel.transform.localScale = Vector3.one;
        mModel.SetActive(true);
        // The animation player and WeaponPointChanger are read from the model's first child.
        // GetChild(0) throws if the prefab has no children.
        switchAnimationPlayerInUI = mModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
        modelNodeAttm = mModel.GetComponent<ModelNodeAttrs>();
        weaponPointChanger = mModel.transform.GetChild(0).GetComponent<WeaponPointChanger>();
        mBraController = await BraControllerButton.InstantiateButton(BraButtonParent, false);
        var curLuFei = mRoleService.GetCharacterDefaultLuFei("");
        ModelNodeAttrs.changeCharacterSkin(mModel, curLuFei);
        mBraController.SetOnControllRoleModels(mModel, "", "", "", "");
    }

    void ClickRetryWeaponTryAnima()
    {
        switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>().ResetRotation();
        weaponPointChanger.StopWeaponTry();
        PlayWeaponTry();
    }

    void PlayWeaponTry()
    {
        // StopCoroutine(string) only stops coroutines started by name, so both calls use the same
        // key, which keeps two trials from overlapping.
        const string key = "ShowWeaponTryAnimation";
        StopCoroutine(key);
        StartCoroutine(key);
    }

    IEnumerator ShowWeaponTryAnimation()
    {
        // Waits one frame, so the effect root appears and the trial starts on the frame after
        // PlayWeaponTry.
        yield return null;
        modelNodeAttm.trsfRootDaoGuang.SetActiveEx(true);
        weaponPointChanger.StartPlayWeaponTry(switchAnimationPlayerInUI.objAnimator, () =>
        {
            // Any AttackAudio starting with "SFX_Attack" plays "SFX_Attack1" (for example,
            // "SFX_Attack3" plays "SFX_Attack1"). Other names play as they are.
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
        foreach (Transform TreeNode in modelNodeAttm.trsfRootDaoGuang)
        {
            // Children without a DaoGuangVectorControl skip this call and are still returned to
            // the pool.
            TreeNode.GetComponent<DaoGuangVectorControl>()?.ShowHideOnJieSuanGobj(true);
            ObjectPool.DefaultObjectPool.returnObjectToPool(TreeNode.gameObject);
        }
    }

    void CloseWindow()
    {
        // Effects are pooled before the trial stops and the callback runs. The window is
        // deactivated last.
        ReturnDaoGuang();
        weaponPointChanger.StopWeaponTry();
        mOnCloseTryWindow?.Invoke();
        gameObject.SetActive(false);
    }
}
