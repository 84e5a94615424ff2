/*
 * Loads the default character's prefab from an object pool under ModelParent, then applies its
 * skin and outfit button, and shows its weapon. It can then replay a weapon try-out animation with
 * a trail effect attached to the model. InitRoleModelController must finish before the other
 * public methods are used, because the load callback caches roleModel, switchAnimationPlayerInUI,
 * modelNodeAttm and weaponPointChanger. CurZuoLuoData is assigned only by RefreshRoleEquip, and
 * the try-out reads it for its fallback trail and its swing sound. ChangeDaoGuang only stores a
 * config, which is read the next time the try-out plays.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using System;
using Newtonsoft.Json;

/// <summary>
/// 刀光界面角色模型控制器
/// </summary>
public class DaoGuangWindowRoleModelController : MonoBehaviour
{
    #region Properites

    /// <summary>
    /// Both services are fetched from the factory on every access rather than cached.
    /// </summary>
    private AudioService audioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private ZuoLuoManager zuoLuoDataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();

    #endregion

    #region Field

    /// <summary>
    /// 模型父级
    /// </summary>
    [SerializeField]
    private Transform ModelParent;

    /// <summary>
    /// bra按钮父级
    /// </summary>
    [SerializeField]
    private Transform BraButtonParent;

    /// <summary>
    /// 角色模型
    /// </summary>
    private GameObject roleModel;
    /// <summary>
    /// 控制模型换装
    /// </summary>
    private BraControllerButton mBraController;

    /// <summary>
    /// 刀光专属摄像机
    /// </summary>
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;

    /// <summary>
    /// 武器节点
    /// </summary>
    private ModelNodeAttrs modelNodeAttm;

    /// <summary>
    /// 武器点位替换
    /// </summary>
    private WeaponPointChanger weaponPointChanger;

    /// <summary>
    /// 当前武器阶级
    /// </summary>
    private ZuoLuoData CurZuoLuoData;

    /// <summary>
    /// Set only by ChangeDaoGuang; while null, the try-out uses the default trail for the current
    /// weapon's PinJie.
    /// </summary>
    private ZuoLuoDaoGuangConfig CurDaoGuangConfig;

    private DaoGuangVectorControl daoGuangVectorControl;

    #endregion


    /// <summary>
    /// 初始化角色模型
    /// </summary>
    /// <param name="onComplete"></param>
    public void InitRoleModelController(Action onComplete)
    {
        LoadRoleModel(onComplete);
    }

    /// <summary>
    /// 刷新皮肤等装备
    /// </summary>
    public void RefreshRoleEquip()
    {
        // Before the pooled model has arrived, roleModel is null and the refresh does nothing.
        if (roleModel != null)
        {
            int _characterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();

            //设置装备
            SetRoleShanZhi(_characterID);
            //设置武器
            SetRoleWeapon(_characterID);
        }
    }

    /// <summary>
    /// 刀光属性
    /// </summary>
    /// <param name="config"></param>
    public void ChangeDaoGuang(ZuoLuoDaoGuangConfig config)
    {
        CurDaoGuangConfig = config;
    }

    #region 加载角色模型

    /// <summary>
    /// 加载角色模型
    /// </summary>
    /// <param name="onComplete"></param>
    private void LoadRoleModel(Action onComplete)
    {
        // 获取角色显示
        string _defaultCharacterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
        // The load looks the character up by a string id from the role service, while
        // RefreshRoleEquip uses an int id from the player service.
        JinxCharacterData _tempCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(_defaultCharacterID);
        
        // 获取角色模型
        GetRoleModelObj(_tempCharacterData.characterPrefabName, () =>
        {
            // The model's first child carries both the animation switcher and the
            // WeaponPointChanger fetched below.
            switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
            modelNodeAttm = roleModel.GetComponent<ModelNodeAttrs>();

            // 皮肤的处理
            LuFeiData _tempRoleSkinData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(_defaultCharacterID);
            ModelNodeAttrs.changeCharacterSkin(roleModel, _tempRoleSkinData);

            // The callback receives the created button script and binds it to this model and the
            // skin's GoodListID.
            BraControllerButton.InstantiateButton(BraButtonParent, (script) =>
            {
                mBraController = script;
                mBraController.SetOnControllRoleModels(roleModel, _tempRoleSkinData.GoodListID);
            });
            
            // 显示武器
            UIViewEx.SetActiveEx(modelNodeAttm.TSMGWorldJoint.GetChild(0), true);
            // 武器替换
            weaponPointChanger = roleModel.transform.GetChild(0).GetComponent<WeaponPointChanger>();

            // The caller is notified only after the components above have been cached.
            onComplete?.Invoke();
        });
    }

    /// <summary>
    /// 获取角色模型
    /// </summary>
    /// <param name="characterPrefabName"></param>
    /// <param name="callBack"></param>
    private void GetRoleModelObj(string characterPrefabName, Action callBack)
    {
        // 获取角色模型
        ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, (obj) =>
        {
            // Resetting the local transform places a reused pooled object at the parent's origin,
            // whatever its previous placement.
            obj.transform.parent = ModelParent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            UIViewEx.SetActiveEx(obj, true);

            roleModel = obj;
            callBack?.Invoke();
        }, isNeedIniteNew: false);
    }

    #endregion


    #region 角色装备

    //获取角色装备
    private void SetRoleShanZhi(int chanaracterId)
    {
        // 闪纸数据
        List<IPartData> _tempShanZhiDatas = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts(chanaracterId).ToList(x => x.Value);

        // 给默认装备 穿装备
        for (int i = 0; i < _tempShanZhiDatas.Count; i++)
        {
            IPartData _tempPartData = _tempShanZhiDatas[i];
            // Default parts are applied to the model one at a time, in list order.
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, _tempPartData, false);
        }
    }

    //获取角色武器
    private void SetRoleWeapon(int chanaracterId)
    {

        //武器
        CurZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();

        // Caching the default ZuoLuo here is what gives the try-out its PinJie fallback and its
        // AttackAudio.
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, 6, CurZuoLuoData.RoleModelEquipPrefabId, false);
    }

    #endregion

    #region 武器替换

    /// <summary>
    /// 刀光试玩按钮
    /// </summary>
    public void ClickRetryWeaponTryAnima()
    {
        // Resetting rotation and stopping any running try-out first makes each replay start from
        // the same state.
        switchAnimationPlayerInUI.GetComponent<GameobjectRotationControl>().ResetRotation();
        HideWeaponTryAnima();
        PlayWeaponTry();
    }

    /// <summary>
    /// 隐藏武器替换
    /// </summary>
    public void HideWeaponTryAnima()
    {
        weaponPointChanger.StopWeaponTry();
    }

    /// <summary>
    /// 武器替换 开始试玩武器
    /// </summary>
    private void PlayWeaponTry()
    {
        ShowWeaponTryAnimation();
    }

    /// <summary>
    /// 显示武器替换动画
    /// </summary>
    private void ShowWeaponTryAnimation()
    {
        var _tempConfig = CurDaoGuangConfig;
        // With no config chosen through ChangeDaoGuang, the default trail for the current weapon's
        // PinJie is loaded instead.
        if (_tempConfig == null)
        {
            _tempConfig = zuoLuoDataService.GetMoRenDaoGuang(CurZuoLuoData.PinJie);
        }

        XinZBManager.GetDaoGuangPerfeb(_tempConfig, (gameobject) =>
        {
            UIViewEx.SetActiveEx(modelNodeAttm.trsfRootDaoGuang, true);
            // Instantiates the loaded prefab under the trail root and returns its
            // DaoGuangVectorControl; a missing component is only logged.
            var temp = modelNodeAttm.trsfRootDaoGuang.AddChildEx<DaoGuangVectorControl>(gameobject);
            if (temp == null)
            {
                Debug.LogError("刀光Prefab上没有挂DaoGuangVectorControl");
            }

            temp.gameObject.SetLayerEx(8, true);
            temp.SetJieSuanDaoGuang();
            // The first callback fires on the swing and the second when the try-out ends.
            weaponPointChanger.StartPlayWeaponTry(switchAnimationPlayerInUI.objAnimator, () =>
            {
                // 播放武器挥舞音效
                audioService.PlayYinXiao(CurZuoLuoData.AttackAudio.StartsWith("SFX_Attack") ? "SFX_Attack1" : CurZuoLuoData.AttackAudio);
                // 播放武器挥舞语音
                audioService.PlaytAudio("GongjiVo_2");
            }, () =>
            {
                // Hiding the root and destroying this instance means each replay builds a fresh
                // trail object.
                UIViewEx.SetActiveEx(modelNodeAttm.trsfRootDaoGuang, false);
                Destroy(temp.gameObject);
            });
        });

    }

    #endregion
}
