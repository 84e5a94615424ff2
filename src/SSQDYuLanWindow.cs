/*
 * Builds a preview of the player's default character inside this window, then adds a bra control
 * button under BraButtonPoint. A pooled prefab is parented to ModelPoint and dressed in a fixed
 * set of parts, hair and skin. All of this runs inside the pool callback, so roleModel, hairData
 * and characterSpecialBoneCache stay null until it completes. HideSpecialBone toggles the hair
 * special-bone visibility that the callback first sets, and it relies on those fields.
 */
using BrireRel;
using System;
using UnityEngine;


public class SSQDYuLanWindow : WindowManagerBase
{
    [SerializeField] private Transform ModelPoint;
    [SerializeField] private Transform BraButtonPoint;

    private GameObject roleModel;
    private BraControllerButton braController;
    private IPartData hairData;
    private bool NeedShowShanZhiSpecialBoneGobj;
    private CharacterSpecialBoneCache characterSpecialBoneCache;

    public void InitRoleModel()
    {
        // This guard only covers calls made after the callback has assigned roleModel; a call made
        // while the pool request is pending passes it again.
        if (roleModel != null) { return; }

        // This string id selects the prefab, while the equip calls below use a separate int id
        // from the player service.
        string characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;

        JinxCharacterData characterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId);

        ObjectPool.DefaultObjectPool.GetObjectFromPool(characterData.characterPrefabName, async gameobject =>
        {
            roleModel = gameobject;

            roleModel.transform.parent = ModelPoint;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localEulerAngles = Vector3.zero;
            roleModel.transform.localScale = Vector3.one;

            UIViewEx.SetActiveEx(roleModel, true);
            roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().SetAnimationControllerToRankPage(true);

            UIViewEx.SetActiveEx(roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0), false);  //角色节点下的播片 


            characterSpecialBoneCache = roleModel.transform.GetChild(0).GetComponent<CharacterSpecialBoneCache>();

            int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            bool isFromRankPlayinfo = true;

            // Each part change is awaited before the next one starts, so parts are applied in
            // order: Top, Gloves, Bottom, Boots, then Hair.
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, (int)PartIndexType.Top, "e51_0", isFromRankPlayinfo);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, (int)PartIndexType.Gloves, "e51_1", isFromRankPlayinfo);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, (int)PartIndexType.Bottom, "e51_2", isFromRankPlayinfo);
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, (int)PartIndexType.Boots, "e51_3", isFromRankPlayinfo);
            hairData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_84");
            await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, (int)PartIndexType.Hair, hairData.RoleModelEquipPrefabId, isFromRankPlayinfo);




            string skinId = "k000";

            ModelNodeAttrs.changeCharacterSkin(roleModel, JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(skinId), null, null, null, null);

            // Visibility defaults to shown; only hair that can control special bones asks the data
            // service for its RoleHairShow setting.
            NeedShowShanZhiSpecialBoneGobj = true;
            if (hairData.CanControllSpecialBone)
            {
                NeedShowShanZhiSpecialBoneGobj = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetNeedShowSpecialBoneGobj(hairData, HairSuitBoxIndex.RoleHairShow);
            }


            BraControllerButton.InstantiateButton(this.BraButtonPoint, (script) =>
            {
                braController = script;
                braController.SetOnControllRoleModels(roleModel, skinId, "");
            }, false);
        }, null, null, true);
    }

    private void HideSpecialBone()
    {

        // Hair without special-bone control leaves the state untouched; otherwise each call
        // inverts the flag, so two calls restore the original visibility.
        if (hairData.CanControllSpecialBone)
        {
            NeedShowShanZhiSpecialBoneGobj = !NeedShowShanZhiSpecialBoneGobj;
            characterSpecialBoneCache.ShowSpecialBoneCache(PartIndexType.Hair, NeedShowShanZhiSpecialBoneGobj);
        }
    }
}
