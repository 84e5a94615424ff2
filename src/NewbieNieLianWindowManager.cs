/*
 * Shows the guide window where the default character's LuFei look is chosen.
 * ShowNewbieNieLianWindow stores the confirm callback and takes the default LuFei data. It then
 * spawns the character from the object pool and places it at roleModelPoint. Only after the model
 * is ready does it hand ChangeSkin and ChangeSkinDetail to the detail manager and log analytics
 * step 0. Those two callbacks save the player's choice through the role service, restyle the
 * model, replay an animation and play a random voice line. ComfirmChoose runs the stored callback,
 * logs step 1 and destroys the window.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class NewbieNieLianWindowManager : MonoBehaviour
{
 
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    private AudioService audioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    [SerializeField]
    private Transform roleModelPoint;
    [SerializeField]
    private NewbieNieLianDetailManager detailManager;
   
    private Action mOnComfirmChoose;
    public void ShowNewbieNieLianWindow(Action onComfirmChoose)
    {
        mOnComfirmChoose = onComfirmChoose;
        LuFeiData curData = roleService.GetCharacterDefaultLuFei("");
        // The detail manager is set up in the callback so that ChangeSkin and ChangeSkinDetail
        // find roleModel and switchAnimationPlayerInUI already assigned.
        InitRoleModel(curData,()=> {
            detailManager.InitDetail(curData, ChangeSkin, ChangeSkinDetail);
            FlurryStatisticsGame.GuideLieLian(0);
        });
    }
    private GameObject roleModel;
   
    private void InitRoleModel(LuFeiData curLuFeiData,Action CallBack)
    {
        
        //生成角色(女儿、女武神)
        JinxCharacterData curCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(roleService.GetDefaultCharacter().characterId);
        ObjectPool.DefaultObjectPool.GetObjectFromPool(curCharacterData.characterPrefabName, (GameObject gobj) =>
        {
            roleModel = gobj;
            // The model is parented with zero local position and rotation and unit scale, so it
            // sits exactly at roleModelPoint.
            roleModel.transform.parent = roleModelPoint;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localEulerAngles = Vector3.zero;
            roleModel.transform.localScale = Vector3.one;
            roleModel.SetActive(true);
            // The character index is characterId with its first character dropped, parsed as an
            // int. The default parts are applied with it.
            int indexCharacter = IntTool.Parse(curCharacterData.characterId.Substring(1));
            foreach (IPartData partData in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetMoRenPartList().Values)
            {
                JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, indexCharacter, partData, false, false);
            }
            roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).SetActiveEx(false);
            switchAnimationPlayerInUI = (roleModel.transform.GetChild(0)).GetComponent<SwitchAnimationPlayerInUI>();
            switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
            switchAnimationPlayerInUI.objAnimator.Play("Show_makeup");
            ModelNodeAttrs.changeCharacterSkin(roleModel,curLuFeiData, null, null, null, null);
            JinxModeCompounder.sharedModeCompounder().OpenAllMaterialsZCorrection(roleModel, 0f, 0f, 0f);
            // The collider on the animated child is turned off while the model is shown in this
            // window.
            switchAnimationPlayerInUI.GetComponent<CapsuleCollider>().enabled = false;
            CallBack?.Invoke();
       }, null, null, true, false);
    }
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    private void ChangeSkin(LuFeiData data)
    {
      
        roleService.RecordDefLuFei(data);
        ModelNodeAttrs.changeCharacterSkin(roleModel,data, null, null, null, null);
        // Starts the look's animation from time 0 on layer 0, so picking the same look again
        // replays it.
        switchAnimationPlayerInUI.objAnimator.Play(data.AnimatorName, 0, 0f);
        // Random.Range with int arguments excludes the upper bound, so this picks one of the clips
        // MakeUpVo-1 to MakeUpVo-5.
        audioService.PlayYuYin("MakeUpVo-" + UnityEngine.Random.Range(1, 6), 1f);
    }
    private void ChangeSkinDetail(LuFeiData data, ILuFeiDetailData detailData)
    {
        roleService.SetDetailPreference(data, detailData);
        ModelNodeAttrs.ChangeCharacterSkinDetail(roleModel, detailData);
        switchAnimationPlayerInUI.objAnimator.Play(detailData.AnimatorName, 0,0f);
        audioService.PlayYuYin("MakeUpVo-" + UnityEngine.Random.Range(1, 6), 1f);
    }
    private void ComfirmChoose()
    {
       mOnComfirmChoose?.Invoke();
        FlurryStatisticsGame.GuideLieLian(1);
        // Runs the callback and logs step 1 before the window's GameObject is destroyed.
        Destroy(this.gameObject);
    }
}
