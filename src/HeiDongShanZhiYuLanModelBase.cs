/*
 * Dresses a pooled character model for a preview screen from a config. InitYuLanModel loads the
 * default character's prefab and attaches a bra control button to it. SetShanZhiModel then applies
 * five outfit parts, sets the skin, and records the part data in mAllPartData. The two click
 * handlers read that dictionary and the shared NeedShow flags to toggle the special-bone objects
 * and the SiWa state. Both handlers therefore need the model, the button and a completed
 * SetShanZhiModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public abstract class HeiDongShanZhiYuLanModelBase<T, TView> : HeiDongYuLanModelBase<T, TView> where T : HeiDongShanZhiYuLanConfig where TView : HeiDongShanZhiYuLanModelUI
{
    [SerializeField]
    protected Transform BraButtonParent;
    /// <summary>
    /// Set only inside the nested callbacks of LoadRoleModel. SetShanZhiModel calls it without a
    /// null check.
    /// </summary>
    protected BraControllerButton mBraController;
    protected SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    protected ModelNodeAttrs modelNodeAttm;
    protected CharacterSpecialBoneCache characterSpecialBoneCache;
    /// <summary>
    /// Holds one entry per part type, keyed as SetShanZhiModel fills it. The click handlers index
    /// it directly, so a missing key throws KeyNotFoundException.
    /// </summary>
    protected Dictionary<ZBPartType, IPartData> mAllPartData;
    protected LuFeiData dbskin;
    protected int chanaracterId;
    protected bool NeedShowShanZhiSpecialBoneGobj = true;
    protected bool NeedShowShanZhiSiWa = true;
    /// <summary>
    /// When true, SetShanZhiModel uses the character's default skin and ignores config.skin and the
    /// face fields for the model.
    /// </summary>
    protected bool UseSelfSkinSet = true;
    protected ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    private RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    public override void InitYuLanModel(Action<string, float> changeBgm, Action<Dictionary<ZBPartType, IPartData>, ZuoLuoData, string, Action> tryWeapon)
    {
        LoadRoleModel();
        base.InitYuLanModel(changeBgm, tryWeapon);
    }

    /// <summary>
    /// Each part is applied with an awaited call, one after another, against mModel. The dictionary
    /// is rebuilt on every call, so the Add calls cannot hit a duplicate key. isSiWa ends up true
    /// if any of the five parts is flagged.
    /// </summary>
    protected virtual async Task SetShanZhiModel(T config)
    {
        PlayAudoi(config.AudioName, config.AudioVo);
        bool isSiWa = false;
        mAllPartData = new Dictionary<ZBPartType, IPartData>();
        chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        //衣服
        IPartData mYiFuData = mShanZhiManager.GetPartDataByPartId(config.equipment_0);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, mYiFuData, false, false);
        mAllPartData.Add(ZBPartType.YiFu, mYiFuData);
        if (mYiFuData.isSiWa)
        {
            isSiWa = true;
        }
        //手套
        IPartData mShouTaoData = mShanZhiManager.GetPartDataByPartId(config.equipment_1);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, mShouTaoData, false, false);
        mAllPartData.Add(ZBPartType.ShouTao, mShouTaoData);
        if (mShouTaoData.isSiWa)
        {
            isSiWa = true;
        }
        //裤子
        IPartData mKuZiData = mShanZhiManager.GetPartDataByPartId(config.equipment_2);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, mKuZiData, false, false);
        mAllPartData.Add(ZBPartType.KuZi, mKuZiData);
        if (mKuZiData.isSiWa)
        {
            isSiWa = true;
        }
        //鞋子
        IPartData mXieZiData = mShanZhiManager.GetPartDataByPartId(config.equipment_3);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, mXieZiData, false, false);
        mAllPartData.Add(ZBPartType.XieZi, mXieZiData);
        if (mXieZiData.isSiWa)
        {
            isSiWa = true;
        }
        //发型
        IPartData mHairData = mShanZhiManager.GetPartDataByPartId(config.hair);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, chanaracterId, mHairData, false, false);
        mAllPartData.Add(ZBPartType.FaXing, mHairData);
        if (mHairData.isSiWa)
        {
            isSiWa = true;
        }
        //肤色
        if (UseSelfSkinSet)
        {
            dbskin = mRoleService.GetCharacterDefaultLuFei();
            ModelNodeAttrs.changeCharacterSkin(mModel, dbskin);
        }
        else
        {
            dbskin = mRoleService.GetLuFeiData(config.skin);
            ModelNodeAttrs.changeCharacterSkin(mModel, dbskin, config.eyes, config.mouth, config.yanying, config.eyes2);
        }
        // The button always gets the config's eye, mouth and yanying values, even when the model
        // itself took the default skin.
        mBraController.SetSkin(dbskin, config.eyes, config.mouth, config.yanying, config.eyes2);
        // Resets to true on each call. A stored preference replaces it only when the hair part can
        // control special bones.
        NeedShowShanZhiSpecialBoneGobj = true;
        if (mHairData.CanControllSpecialBone)
        {
            NeedShowShanZhiSpecialBoneGobj = mShanZhiManager.GetNeedShowSpecialBoneGobj(mHairData);
        }
        mUIView.ShowGobjTakeOffBtn(mHairData.CanControllSpecialBone);
        // The stored SiWa preference is read for the trousers part, even if the flag came from
        // another part.
        NeedShowShanZhiSiWa = true;
        if (isSiWa)
        {
            NeedShowShanZhiSiWa = mShanZhiManager.GetNeedShowSiWa(mKuZiData);
        }
        mUIView.ShowGobjSiWaBtn(isSiWa);
        GoodsInfo ziTaiGoodsInfo = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.ZiTaiId);
        // If no goods entry is found for ZiTaiId, an empty string is shown instead of a localized
        // name.
        mUIView.SetZiTai(ziTaiGoodsInfo == null?"": JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(ziTaiGoodsInfo.localizedName));
    }

    private void LoadRoleModel()
    {
        // Uses the default character's prefab. The model's child 0 must carry
        // SwitchAnimationPlayerInUI and CharacterSpecialBoneCache, and its root must carry
        // ModelNodeAttrs.
        string characterId = mRoleService.GetDefaultCharacter().characterId;
        JinxCharacterData bean = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId);
        GetRoleModelObj(bean.characterPrefabName, (gobj) =>
        {
            mModel = gobj;
            switchAnimationPlayerInUI = mModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            modelNodeAttm = mModel.GetComponent<ModelNodeAttrs>();
            characterSpecialBoneCache = mModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();
            // The button is created only after the model exists, so SetOnControllRoleModels always
            // receives a set mModel.
            BraControllerButton.InstantiateButton(BraButtonParent, (script) =>
            {
                mBraController = script;
                mBraController.SetOnControllRoleModels(mModel);
            });
        });
    }

    private void GetRoleModelObj(string characterPrefabName, Action<GameObject> CallBack)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, (gobj) =>
        {
            GameObject toy = gobj;
            // Resets the local transform to identity so a reused pooled object does not keep an
            // earlier placement, rotation or scale.
            toy.transform.parent = ModelParent;
            toy.transform.localPosition = Vector3.zero;
            toy.transform.localEulerAngles = Vector3.zero;
            toy.transform.localScale = Vector3.one;
            toy.SetActive(true);
            CallBack.Invoke(toy);
        });
    }

    /// <summary>
    /// isGaiLvUp chooses between two localization keys for the same kind of popup.
    /// </summary>
    public override void ShowNotPinJieTips(bool isGaiLvUp)
    {
        if (isGaiLvUp)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoUpYiFu");
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoPinJieYiFu");
        }
    }

    public override void ShowNotGaiLvUpTips()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HeiDongNoGaiLvUpYiFu");
    }

    protected void ClickShowSpecailBone()
    {
        // Only the hair entry is checked. Its own PartType then picks which bone cache slot is
        // shown, for example KuZi maps to PartIndexType.Bottom.
        IPartData faXing = mAllPartData[ZBPartType.FaXing];
        if (!faXing.CanControllSpecialBone)
        {
            return;
        }
        // Toggled before the switch. A PartType outside the five cases flips the flag but changes
        // no bones.
        NeedShowShanZhiSpecialBoneGobj = !NeedShowShanZhiSpecialBoneGobj;
        switch (faXing.PartType)
        {
            case ZBPartType.YiFu:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Top, NeedShowShanZhiSpecialBoneGobj);
                break;
            case ZBPartType.ShouTao:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Gloves, NeedShowShanZhiSpecialBoneGobj);
                break;
            case ZBPartType.KuZi:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Bottom, NeedShowShanZhiSpecialBoneGobj);
                break;
            case ZBPartType.XieZi:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Boots, NeedShowShanZhiSpecialBoneGobj);
                break;
            case ZBPartType.FaXing:
                characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, NeedShowShanZhiSpecialBoneGobj);
                break;
        }
    }

    /// <summary>
    /// Runs as async void, so exceptions from the awaited part changes are not returned to the
    /// caller. The toggled value is saved for every flagged part.
    /// </summary>
    protected async void OnClickShowSiWa()
    {
        NeedShowShanZhiSiWa = !NeedShowShanZhiSiWa;
        foreach (var item in mAllPartData.Values)
        {
            if (item.isSiWa)
            {
                mShanZhiManager.SetNeedShowSiWa(item, NeedShowShanZhiSiWa);
                int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
                await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, characterId, item, false, false);
                // After each flagged part is reapplied, the part at its NeeCheckPart key is
                // reapplied too. That key must exist in mAllPartData.
                await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mModel, characterId, mAllPartData[item.NeeCheckPart], false, false);
                // Reapplies dbskin without the config's face values after each reapplied part.
                ModelNodeAttrs.changeCharacterSkin(mModel, dbskin);
            }
        }
    }
}
