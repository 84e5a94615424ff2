/*
 * Shows the holiday boss lucky window: a pooled default character in a fixed outfit, with a Hight
 * and a Low hair slot. SetHightHair and SetLowHair store the rewards and fill the slots.
 * InitRoleModel then loads the model and, in the pool callback, equips the outfit and previews one
 * stored reward. PlayAnimator reads switchMotion, which is set only in that callback, so the model
 * must have loaded before DoShow runs. DoShow also refreshes each slot's got state from the stored
 * rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BrireRel;


/// <summary>
/// Holiday Boss Lucky Window UI View
/// </summary>
public class HolidayBossLuckyWindow : ViewBase
{
    #region System Inspector Variables
    [SerializeField]
    private GameObject gobjModelPoint;
    [SerializeField]
    private PlayRoation CurPlayRoation;
    [SerializeField]
    private HolidayBossLuckyHairItemUIView LowItem;
    [SerializeField]
    private HolidayBossLuckyHairItemUIView HightItem;
    [SerializeField]
    private UIGrid hairList;
    #endregion
    #region Data Variables

    /// <summary>
    /// These fixed ids dress the preview model. The text of EquipID after its first character is
    /// parsed as an integer set id, so "e02" gives 2.
    /// </summary>
    private string SkinID = "k000";
    private string EquipID = "e02";
    private string MouthID = "FD_zui00_2";
    private string YanYingID = "FD_yanying00_1";
    private string EyeBallID = "FD_eyesball0_1";

    //data
    private JinxReward lowHiar;
    private JinxReward hightHiar;
    #endregion
    #region System Variables
    private GameObject GobjCharacterModel;
    private Collider CharacterModelCollider;
    private SwitchAnimationPlayerInUI switchMotion;
    #endregion
    #region Public Functions
    public void SetHightHair(JinxReward hightHiar)
    {
        // A null reward only hides the slot and returns. Any reward stored earlier stays in the
        // field and is still used by RefreshGameObjectState and InitRoleEquip.
        if (hightHiar == null)
        {
            HightItem.DoHide();
            return;
        }
        this.hightHiar = hightHiar;
        IPartData HightHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(hightHiar.rewardType);
        HightItem.SetLucky(HightHair, 8);
        HightItem.DoShow();
    }

    public void SetLowHair(JinxReward lowHiar)
    {
        if (lowHiar == null)
        {
            LowItem.DoHide();
            return;
        }
        this.lowHiar = lowHiar;
        IPartData LowHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(lowHiar.rewardType);
        LowItem.SetLucky(LowHair, 8);
        LowItem.DoShow();
    }
    public void SortHair()
    {
        // Setting repositionNow makes the UIGrid lay out its children on its next update, not at
        // once.
        hairList.repositionNow = true;
    }
    public  void InitRoleModel()
    {
        RefreshRoleModel(delegate ()
        {
            InitRoleEquip();
            // The point is scaled by 4.5, and the model's own local scale of 300, set in
            // RefreshRoleModel, multiplies with it.
            gobjModelPoint.transform.localScale = Vector3.one * 4.5f;
        });
    }

    public override void DoShow()
    {
        base.DoShow();
        // Plays the Tpose state on layer 0 from its start.
        PlayAnimator("Tpose", 0, 0);
        RefreshGameObjectState();
    }
    #endregion
    #region System Functions

    private void RefreshRoleModel(Action CallBack)
    {
        // Turns the default character id into a prefab name and asks the pool for that prefab.
        // Everything else happens in the callback once the object arrives.
        string key = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        string CharacterPrefabPath = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(key).characterPrefabName;
        ObjectPool.DefaultObjectPool.GetObjectFromPool(CharacterPrefabPath, delegate (GameObject gobj)
        {
            GobjCharacterModel = gobj;
            GobjCharacterModel.transform.parent = gobjModelPoint.transform;
            GobjCharacterModel.transform.localPosition = new Vector3(0,-400,100);
            GobjCharacterModel.transform.localEulerAngles = new Vector3(-5,00,0);
            GobjCharacterModel.transform.localScale = Vector3.one * 300;
            GobjCharacterModel.gameObject.SetActive(true);
            GobjCharacterModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).gameObject.SetActiveEx(false);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            CurPlayRoation.SetisCanMove(true);
            // The model's first child must carry SwitchAnimationPlayerInUI, because PlayAnimator
            // dereferences the reference stored here.
            switchMotion = GobjCharacterModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            switchMotion.SetAnimationControllerToRolePage();
            CharacterModelCollider = GobjCharacterModel.transform.GetChild(0).GetComponent<Collider>();
            // The collider is optional; when the first child has one, it is disabled.
            if(CharacterModelCollider!=null)
            {
                CharacterModelCollider.enabled = false;
            }

            // The callback runs last, so InitRoleEquip finds the model and switchMotion already
            // set.
            CallBack?.Invoke();
        });
    }

    private void RefreshGameObjectState()
    {
        if (lowHiar!=null)
        {
            IPartData LowHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(lowHiar.rewardType);

            // The slot counts as got when the value JieFaLaoZi returns for IsOwn equals the part's
            // UniqueId followed by "_8888".
            bool isGot = LowHair.IsOwn.JieFaLaoZi().Equals(LowHair.UniqueId+"_8888");
            LowItem.SetLuckyIsGot(isGot);
        }
        if (hightHiar!=null)
        {
            IPartData HightHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(hightHiar.rewardType);
            bool isGot = HightHair.IsOwn.JieFaLaoZi().Equals(HightHair.UniqueId + "_8888");
            HightItem.SetLuckyIsGot(isGot);
        }
    }
    private void InitRoleEquip()
    {
        int roleID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        List<IPartData> list = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(int.Parse(EquipID.Substring(1))).PartDataList;
        for (int i = 0; i < list.Count; i++)
        {
            IPartData mData = list[i];
            // Parts of type ZBPartType.FaXing in the outfit set are skipped. The stored reward's
            // part is applied next by ClickHight or ClickLow.
            if (mData.PartType != ZBPartType.FaXing)
            {
                JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, roleID, mData);
            }
        }

        // Hight takes priority: if a Hight reward is stored it is previewed and highlighted,
        // otherwise Low is. The Low path dereferences lowHiar, so at least one reward must have
        // been set.
        if (hightHiar!=null)
        {
            ClickHight();

        }
        else
        {
            ClickLow();
        }
            
        // The skin and face parts are applied after the equipment; RefreshMode repeats the same
        // five calls after each part swap.
        ModelNodeAttrs.changeCharacterSkin(GobjCharacterModel, JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(SkinID), null, null, null, null);
        ModelNodeAttrs.changeCharacterMouth(GobjCharacterModel, MouthID);
        ModelNodeAttrs.changeCharacterLeftEyesBall(GobjCharacterModel, EyeBallID);
        ModelNodeAttrs.changeCharacterRightEyesBall(GobjCharacterModel, EyeBallID);
        ModelNodeAttrs.changeCharacteraEyeShadow(GobjCharacterModel, YanYingID);
    }
    /// <summary>
    /// Looks up one part by id, puts it on the model, then reapplies the fixed skin and face ids.
    /// </summary>
    private void RefreshMode(string ItemID)
    {
        int roleID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        IPartData partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(ItemID);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(GobjCharacterModel, roleID, partData);


        ModelNodeAttrs.changeCharacterSkin(GobjCharacterModel, JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(SkinID), null, null, null, null);
        ModelNodeAttrs.changeCharacterMouth(GobjCharacterModel, MouthID);
        ModelNodeAttrs.changeCharacterLeftEyesBall(GobjCharacterModel, EyeBallID);
        ModelNodeAttrs.changeCharacterRightEyesBall(GobjCharacterModel, EyeBallID);
        ModelNodeAttrs.changeCharacteraEyeShadow(GobjCharacterModel, YanYingID);
    }
    private void ClickLow()
    {
        RefreshMode(lowHiar.rewardType);
        LowItem.ShowIsChoose(true);
        HightItem.ShowIsChoose(false);
        PlayAnimator("EyesBall", 0, 0);
    }
    private void ClickHight()
    {
        RefreshMode(hightHiar.rewardType);
        LowItem.ShowIsChoose(false);
        HightItem.ShowIsChoose(true);
        PlayAnimator("EyesBall", 0, 0);
    }
    /// <summary>
    /// With NeedPlayEnd true, the state plays only if layer 0 is not already in it, so a running
    /// clip is not restarted. With false, it restarts every time. Nothing happens while the
    /// animator is null.
    /// </summary>
    private void PlayAnimator(string stateName, int layer, float starttime, bool NeedPlayEnd = false)
    {
        if (switchMotion.objAnimator != null)
        {
            if (NeedPlayEnd)
            {
                if (!switchMotion.objAnimator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
                {
                    switchMotion.objAnimator.Play(stateName, layer, starttime);
                }
            }
            else
            {
                switchMotion.objAnimator.Play(stateName, layer, starttime);
            }
        }
    }
    #endregion

    #region Call Back Functions

    public void SetNormalBaiFenBI(string value)
    {
        LowItem.RefreshLuckyGaiLv(value);
    }

    public void SetZhiZhenBaiFenBi(string value)
    {
        HightItem.RefreshLuckyGaiLv(value);
    }
    #endregion
}
