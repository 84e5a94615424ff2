/*
 * Shows a fixed nurse outfit on the default character. InitPage runs the base setup, stores the
 * part data for "e28_2" in mKuZi, then awaits ShowNurseModel, which takes the character prefab
 * from the object pool and places it under roleModelParent. It then equips fixed parts one after
 * another and applies skin "k000". The bra controller button is created once and rebound on later
 * calls. ClickShowSiWa toggles the stored show flag for mKuZi and re-applies that part and a
 * default skin, so InitPage must have set roleModel and mKuZi before it runs.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;


public class JinxNurseModelPageManager : JinxNursePageBase {
    [SerializeField] GameObject roleModelParent;
    [SerializeField] Transform BraButtonParent;
    /// <summary>
    /// Set by ShowNurseModel, and both ClickShowSiWa and the controller button act on it.
    /// </summary>
    GameObject roleModel;


    /// <summary>
    /// Assigned inside the InstantiateButton callback; while it is still null, each ShowNurseModel
    /// call requests another button.
    /// </summary>
    private BraControllerButton mBraController = null;
    private IPartData mKuZi = null;


    public override async Task InitPage(JinxNursePageManager pageManager) {
        await base.InitPage(pageManager);
        this.mKuZi = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("e28_2");
        await ShowNurseModel();
    }



    async Task ShowNurseModel()
    {
        String defaultCharacterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        JinxCharacterData jinxCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(defaultCharacterId);
        Vector3 position = Vector3.zero;
        int scale = 1;

        // The pooled instance is requested with no parent, then attached to roleModelParent and
        // reset to zero position, zero rotation and unit scale.
        this.roleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(jinxCharacterData.characterPrefabName, null);
        this.roleModel.transform.parent = roleModelParent.transform;
        this.roleModel.transform.localPosition = position;
        this.roleModel.transform.localEulerAngles = new Vector3(0, 0, 0);
        this.roleModel.transform.localScale = Vector3.one * scale;
        this.roleModel.gameObject.SetActive(true);


        // Both lines depend on the prefab layout: its first child carries
        // SwitchAnimationPlayerInUI, and TSMGWorldJoint has at least one child.
        this.roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().SetAnimationControllerToRankPage(false);
        this.roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);


        //Part Change
        int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        var isFromRankPlayinfo = true;
        // Each part change is awaited before the next starts, covering slots 0 to 4 and 6; slot 5
        // is not set.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 0, "e28_0", isFromRankPlayinfo, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 1, "e28_1", isFromRankPlayinfo, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 2, "e28_2", isFromRankPlayinfo, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 3, "e28_3", isFromRankPlayinfo, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 4, "h51_4", isFromRankPlayinfo, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, 6, "114", isFromRankPlayinfo, false);

        String SKINID = "k000";
        LuFeiData dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(SKINID);
        // The skin is applied only after all part changes have finished.
        ModelNodeAttrs.changeCharacterSkin(this.roleModel, dbskin);



        
        // Either path binds the button to the current roleModel and the skin's GoodListID.
        if (this.mBraController == null) {
            BraControllerButton.InstantiateButton(BraButtonParent, (script) => {
                this.mBraController = script;
                this.mBraController.SetOnControllRoleModels(roleModel, dbskin.GoodListID);
            });
        } else {
            this.mBraController.SetOnControllRoleModels(roleModel, dbskin.GoodListID);
        }

    }



    void ClickShowSiWa()
    {
        // Inverts the saved flag for mKuZi, stores it, and then re-equips that part so the model
        // reflects the new flag.
        bool needShowSiWa = !JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetNeedShowSiWa(this.mKuZi);
        int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();

        JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetNeedShowSiWa(this.mKuZi, needShowSiWa);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(this.roleModel, characterId, this.mKuZi, false);
        // Uses the default skin from GetCharacterDefaultLuFei with an empty argument, not the
        // "k000" skin that ShowNurseModel applies.
        ModelNodeAttrs.changeCharacterSkin(this.roleModel, JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(""));
    }
}
