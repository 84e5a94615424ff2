/*
 * Loads the default character's model from the object pool under ModelParent and then applies
 * clothing parts, hair, skin, weapon and pose animations to it. InitRoleModelController must
 * complete first: it fills roleModel and caches the animation player, ModelNodeAttrs and
 * special-bone components from that model, and every other method uses them. Part changes all go
 * through JinxModeCompounder on roleModel. Weapon calls keep the current ZuoLuoData and one extra
 * pooled weapon model under OtherWeaponPoint, and ChangeZiTai reads that stored data. Skin changes
 * are mirrored onto the optional bra button when it exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class RoleModelControllerBase : MonoBehaviour
{
    [SerializeField]
    private Transform ModelParent;
    [SerializeField]
    private Transform BraButtonParent;
    //角色模型
    private GameObject roleModel;
    //文胸控制器
    private BraControllerButton mBraController;

    //动画播放器
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    //特殊骨骼缓存,目前只有骨骼表才能控制这个特殊骨骼的显示与隐藏
    private CharacterSpecialBoneCache characterSpecialBoneCache;

    //节点
    [SerializeField] private Transform OtherWeaponPoint;

    //节点组件
    private ModelNodeAttrs modelNodeAttm;
    //武器模型
    private GameObject weaponModel;
    //当前武器数据
    private ZuoLuoData _zuoLuoData;
    private ZuoLuoManager mZuoLuoManager => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    //异步版本的初始化
    public async void InitRoleModelController(Action onComplete)
    {
        await InitRoleModelController();
        onComplete?.Invoke();
    }
    public async Task InitRoleModelController()
    {
        // Once a model is loaded, later calls do nothing, so the pooled model and cached
        // components are set up only once.
        if (roleModel == null)
        {
            var characterid = mRoleService.GetDefaultCharacter().characterId;
            var characterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterid);
            this.roleModel = await GetRoleModelObj(characterData.characterPrefabName);

            // The animation player and special-bone cache sit on the model's first child, while
            // ModelNodeAttrs sits on the model root.
            this.switchAnimationPlayerInUI = this.roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            // Starts on the rank controller without a weapon, because no weapon has been applied
            // yet.
            this.switchAnimationPlayerInUI.SetAnimationControllerToRankPage(true);
            this.modelNodeAttm = this.roleModel.GetComponent<ModelNodeAttrs>();
            this.characterSpecialBoneCache = this.roleModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();

            // The bra button is created only when its parent is assigned. The skin setters check
            // mBraController for null for this reason.
            if (BraButtonParent != null)
            {
                mBraController = await BraControllerButton.InstantiateButton(BraButtonParent, false);
                mBraController.SetOnControllRoleModels(roleModel, "", "", "", "");
            }
        }
    }
    private async Task<GameObject> GetRoleModelObj(string characterPrefabName)
    {
        // A pooled object may carry an old parent and transform, so it is reparented and its local
        // position, rotation and scale are reset. This puts it at ModelParent's origin with unit
        // scale.
        var roleModelObj = await ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, null, null, true);
        roleModelObj.transform.parent = this.ModelParent;
        roleModelObj.transform.localPosition = Vector3.zero;
        roleModelObj.transform.localEulerAngles = Vector3.zero;
        roleModelObj.transform.localScale = Vector3.one;
        roleModelObj.SetActive(true);
        return roleModelObj;
    }
    
    //设置角色身上穿山甲
    public async Task SetRoleShanZhi(int shanZhiId, int characterId, bool skipHair)
    {
        var shanZhiData = mShanZhiManager.GetShanZhiData(shanZhiId);
        await SetRoleShanZhi(shanZhiData.PartDataList, characterId, skipHair);
    }
    //skipHair，true时，不要去修改角色身上的发型。一般情况为true。因为存在衣服和发型合在一起的情况。因此，尽量不要去动发型
    //另外衣服目前是有模型拆合+工艺拆合，都需要侦测穿衣前的衣服是啥样的，再去根据情况拆卸，而头发目前是非工艺的形式，暂时没有穿衣前的取值相关的处理、
    public async Task SetRoleShanZhi(List<IPartData> mShanZhiPartDatas, int characterId, bool notHairUseDef = true)
    {
        // Set when any part in the list has type FaXing. For a list of only YiFu and KuZi it stays
        // false, so "h00_1" is applied after both parts when notHairUseDef is true.
        bool isSetHair = false;
        for (int i = 0; i < mShanZhiPartDatas.Count; i++)
        {
            var partData = mShanZhiPartDatas[i];
            if (partData.PartType == ZBPartType.FaXing)
            {
                isSetHair = true;
            }
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, partData, false);
        }
        //如果没有设置发型，那么就要给非工艺，非模型分离地配件，设置非配件的配件。比如头发  
        if (!isSetHair && notHairUseDef)
        {
            await SetRoleHair("h00_1", characterId);
        }
    }

    //设置角色身上发型,hairId 发型Id,characterId角色Id（一个角色的配件就那么多，因此不存在跨角色穿配件的情况。所以，服难以playerdata，此处传入角色ID，考虑易于后期扩展）
    public async Task SetRoleHair(string hairId, int characterId) 
    {
        await SetRoleHair(mShanZhiManager.GetPartDataByPartId(hairId), characterId);
    }
    //设置角色身上发型,hair 发型,characterId 角色Id（一个角色的配件就那么多，因此不存在跨角色穿配件的情况。所以，服难以playerdata，此处传入角色ID，考虑易于后期扩展）
    public async Task SetRoleHair(IPartData hair, int characterId) 
    {
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, hair, false);
    }
    //设置角色默认肤色
    public void SetDefRoleSkin()
    {
        var def = mRoleService.GetCharacterDefaultLuFei("");
        SetRoleSkin(def);
    }
    //设置角色肤色Id
    public void SetRoleSkin(string luFeiId, string EyeBalls1 = "", string Mouth2 = "", string EyeShadow0 = "", string EyeBalls3 = "")
    {
        SetRoleSkin(mRoleService.GetLuFeiData(luFeiId), EyeBalls1, Mouth2, EyeShadow0, EyeBalls3);
    }
    //设置角色肤色。（shader属性数据）eyeBalls1是瞳孔颜色,Mouth2是唇色,EyeShadow0是眼影,EyeBalls3是睫毛
    public void SetRoleSkin(LuFeiData dbskin, string EyeBalls1 = "", string Mouth2 = "", string EyeShadow0 = "", string EyeBalls3 = "")
    {
        // Applies the skin to the role model first, then mirrors the same values onto the bra
        // button so the two stay in step.
        ModelNodeAttrs.changeCharacterSkin(this.roleModel, dbskin, EyeBalls1, Mouth2, EyeShadow0, EyeBalls3);

        if (mBraController != null)
        {
            mBraController.SetSkin(dbskin, EyeBalls1, Mouth2, EyeShadow0, EyeBalls3);
        }
    }
    
    //设置武器Id
    public async Task SetRoleWeapon(int zuoLuoId, int characterId)
    {
        await SetRoleWeapon(mZuoLuoManager.GetZuoLuoData(zuoLuoId), characterId);
    }
    
    public async Task SetRoleWeapon(ZuoLuoData zuoLuoData, int characterId)
    {
        // Stored before the null check, so a null argument also clears the weapon. ChangeZiTai
        // reads this field and uses -1 when it is null.
        _zuoLuoData = zuoLuoData;
        if (zuoLuoData == null)
        {
            //显示没有武器时的动作
            SetNotWeapon();
        }
        else
        {
            // Shows the first child of the weapon joint and switches to the rank controller with a
            // weapon. SetNotWeapon undoes both steps.
            this.modelNodeAttm.TSMGWorldJoint.GetChild(0).SetActiveEx(true);
            this.switchAnimationPlayerInUI.SetAnimationControllerToRankPage(false);
            //设置武器外形
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 6, zuoLuoData.RoleModelEquipPrefabId, false);
            if (OtherWeaponPoint != null)
            {
                // The previous extra model goes back to the pool before a new one is fetched, so
                // at most one is held in weaponModel.
                RecycleWeaponModel();
                weaponModel = await ObjectPool.DefaultObjectPool.GetWeaponFromPool(zuoLuoData.PartPrefabPath);
                weaponModel.SetLayerEx(8, true);
                weaponModel.transform.parent = OtherWeaponPoint;
                if (zuoLuoData.Locate != null)
                {
                    // x and y come from the weapon's Locate data and z is always -30. When Locate
                    // is null, the fixed transform below is used instead.
                    weaponModel.transform.localPosition = new Vector3(zuoLuoData.Locate.IconPocation.x, zuoLuoData.Locate.IconPocation.y, -30);
                    weaponModel.transform.localEulerAngles = zuoLuoData.Locate.IconAngles;
                    weaponModel.transform.localScale = zuoLuoData.Locate.IconScale;
                }
                else
                {
                    weaponModel.transform.localPosition = new Vector3(0, 0, -30);
                    weaponModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
                    weaponModel.transform.localScale = Vector3.one * 300f;
                }
            }
        }

    }

    /// <summary>
    /// Reverses the weapon branch of SetRoleWeapon: hides the joint child, switches to the
    /// no-weapon rank controller and releases the extra weapon model.
    /// </summary>
    public virtual void SetNotWeapon()
    {
        this.modelNodeAttm.TSMGWorldJoint.GetChild(0).SetActiveEx(false);
        this.switchAnimationPlayerInUI.SetAnimationControllerToRankPage(true);
        RecycleWeaponModel();
    }

    /// <summary>
    /// The field is set to null after the model is returned to the pool, so a second call does
    /// nothing and the same object is never returned twice.
    /// </summary>
    void RecycleWeaponModel()
    {
        if (weaponModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(weaponModel);
            weaponModel = null;
        }
    }

    //直接设置动画类型
    public void SetAnimationType(CharacterAnimatorType type)
    {
        this.switchAnimationPlayerInUI.SetAnimationControllerType(type);
    }

    public void ChangeZiTai(string ZiTaiId, List<IPartData> mShanZhiPartDatas)
    {
        ChangeZiTai(mShanZhiManager.GetShanZhiZiTaiConfig(ZiTaiId), mShanZhiPartDatas);
    }
    //播放姿态动画
    public void ChangeZiTai(ShanZhiZiTaiConfig config, List<IPartData> mShanZhiPartDatas)
    {

        // Two ZiTaiIds are wrapped in special config types before playing. The HenShin wrapper
        // also takes the first entry of GetYuSheDatas. A null config is passed through unchanged.
        if (config != null)
        {
            if (config.ZiTaiId == "Pose_e66")
            {
                //变身术 
                config = new ShanZhiZiTaiConfig_HenShin(config, mShanZhiManager.GetYuSheDatas()[0]);
            }
            else if (config.ZiTaiId == "Pose_e84")
            {
                config = new ShanZhiZiTaiConfig_Sailor(config);
            }
        }
        // The callback's flag shows or hides the three weapon-related root nodes, and sets
        // OtherWeaponPoint to the opposite state.
        modelNodeAttm.PlayShanZhiAnimator(config, _zuoLuoData?.UniqueIdInt ?? -1, isNotShowWeapon => {
            this.modelNodeAttm.trsfRootWeapon.SetActiveEx(isNotShowWeapon);
            this.modelNodeAttm.trsfRootDaoGuang.SetActiveEx(isNotShowWeapon);
            this.modelNodeAttm.trsfRootTuowei.SetActiveEx(isNotShowWeapon);
            if (OtherWeaponPoint != null)
                OtherWeaponPoint.gameObject.SetActive(!isNotShowWeapon);
        }, true, mShanZhiPartDatas);
    }

    //设置显隐工艺骨骼节点树,比如，衣服的话是替换骨骼节点，而内裤散件，是显隐骨骼节点。
    public void SetNeedShowShanZhiSpecialBoneGobj(IPartData partData, bool needShow) 
    {
        // Maps each part type to its bone slot. Part types not listed here leave the special bones
        // as they are.
        switch (partData.PartType)
        {
            case ZBPartType.YiFu:
                this.characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Top, needShow);
                break;
            case ZBPartType.ShouTao:
                this.characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Gloves, needShow);
                break;
            case ZBPartType.KuZi:
                this.characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Bottom, needShow);
                break;
            case ZBPartType.XieZi:
                this.characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Boots, needShow);
                break;
            case ZBPartType.FaXing:
                this.characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, needShow);
                break;
        }
    }


    //显示隐藏袜子
    public async void SetNeedShowShanZhiSiWa(IPartData KuZi, IPartData XieZi, bool needShow)
    {
        mShanZhiManager.SetNeedShowSiWa(KuZi, needShow);
        var defCharacterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, defCharacterID, KuZi, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, defCharacterID, XieZi, false);
        var def = mRoleService.GetCharacterDefaultLuFei("");
        ModelNodeAttrs.changeCharacterSkin(roleModel, def, (ILuFeiDetailData)null, (ILuFeiDetailData)null, (ILuFeiDetailData)null, (ILuFeiDetailData)null);
    }

}
