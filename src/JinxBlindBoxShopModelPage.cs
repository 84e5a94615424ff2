/*
 * Drives the blind-box shop's model preview. It loads the default character once from the object
 * pool, then dresses it, or shows a standalone weapon, according to the entry at CurClothIndex in
 * the blind-box service's role model list. DoInit must run first, because it stores the shop
 * manager and registers the handlers for isAWei and isBanBenXianDing. DoShow then jumps to the
 * first entry not yet fully owned. NextCloth and PreviousCloth move the index with wraparound and
 * start ChangeModel, which tweens TweenModelPoint out, refreshes everything through
 * RefreshModelCloth and tweens it back while IsOnMove blocks further moves.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Collections;
using BrireRel;

public class JinxBlindBoxShopModelPage : MonoBehaviour
{
    [SerializeField] Transform roleModelParent;
    [SerializeField] Transform weaponModelParent;
    [SerializeField] Transform TweenModelPoint;
    [SerializeField] GameObject gobjRole;
    [SerializeField] GameObject gobjWeapon;
    [SerializeField] GameObject IconPoint;
    [SerializeField] GameObject LeftBtn;
    [SerializeField] GameObject RightBtn;
    [SerializeField] GameObject GobjNextClothGuidePoint;
    [SerializeField] UISprite SprIcon;
    [SerializeField] UILabel LabEquipmentName1;
    [SerializeField] UILabel LabEquipmentName2;
    [SerializeField] UILabel LabEquipIndex;
    [SerializeField] Transform BraButtonParent;

    [SerializeField] GameObject GobjZuiGuang;
    [SerializeField] YingLiuZhiZhu YingLiuZhiZhu1;
    [SerializeField] YingLiuZhiZhu YingLiuZhiZhu2;
    [SerializeField] BlindBoxXianDingModelTipsUIView BanBenXianDingTips;

    GameObject roleModel;
    SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    GameobjectRotationControl gameobjectRotationControl;
    GameObject _weaponModel;

    /// <summary>
    /// Both flags start true. RefreshModelCloth drives the AWei presentation and the tips only by
    /// assigning Value to these, relying on the handlers registered in DoInit.
    /// </summary>
    BindableProperty<bool> isAWei = new BindableProperty<bool>(true);
    BindableProperty<bool> isBanBenXianDing = new BindableProperty<bool>(true);

    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    BlindBoxServiceImpl m_BlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
    /// <summary>
    /// Re-read from the blind-box service on every access, so counts and indices use the service's
    /// current list.
    /// </summary>
    IList<BlindBoxShopRoleModelData> RoleModelData => m_BlindBoxService.GetJinxBlindBoxShopRoleModelData();

    JinxBlindBoxShopManager jinxBlindBoxShopManager;

    /// <summary>
    /// Duration in seconds of each move-out and move-in tween; ChangeModel waits on it so the
    /// outfit swap happens after the model has left the view.
    /// </summary>
    readonly float MoveModelUseTime = 0.15f;

    public void DoInit(JinxBlindBoxShopManager _jinxBlindBoxShopManager)
    {
        jinxBlindBoxShopManager = _jinxBlindBoxShopManager;
        // Places the model anchor at its starting spot; MoveInModel later settles it at y 79 with
        // 0.9 scale instead.
        ResetRoleModel(new Vector3(0, 73.0f, -3000));
        InitRoleModel();
        // True shows GobjZuiGuang, sets a 0.001 rotation lerp, switches the animator to the AWei
        // page and gives both YingLiuZhiZhu the model's first child; false undoes each step. It
        // dereferences roleModel and both components found on it, so the pool callback in
        // InitRoleModel must have run first.
        isAWei.AddEvent((state) =>
        {
            if (state)
            {
                GobjZuiGuang.SetActiveEx(true);
                gameobjectRotationControl.SetLerp(0.001f);
                switchAnimationPlayerInUI.SetAnimationControllerToAWeiPage();
                YingLiuZhiZhu1.SetCanZao(roleModel.transform.GetChild(0));
                YingLiuZhiZhu2.SetCanZao(roleModel.transform.GetChild(0));
            }
            else
            {
                GobjZuiGuang.SetActiveEx(false);
                gameobjectRotationControl.ResetLerp();
                switchAnimationPlayerInUI.SetAnimationControllerToRolePage();
                YingLiuZhiZhu1.SetCanZao(null);
                YingLiuZhiZhu2.SetCanZao(null);
            }
        });

        // Loads only when no model exists, so repeated DoInit calls reuse the first one.
        // Everything that depends on the model, including the two component lookups, happens
        // inside the pool callback.
        void InitRoleModel()
        {
            if (roleModel == null)
            {
                string curCharacterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
                JinxCharacterData curCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(curCharacterId);

                int ModelScale = 1;
                ObjectPool.DefaultObjectPool.GetObjectFromPool(curCharacterData.characterPrefabName, (gameobjet) =>
                {
                    roleModel = gameobjet;
                    roleModel.transform.parent = roleModelParent;
                    roleModel.transform.localPosition = Vector3.zero;
                    roleModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                    roleModel.transform.localScale = Vector3.one * ModelScale;
                    roleModel.gameObject.SetActive(true);
                    // Creates a BraControllerButton under BraButtonParent and binds it to this
                    // model with the fixed id k000.
                    BraControllerButton.InstantiateButton(BraButtonParent, (script) =>
                    {
                        script.SetOnControllRoleModels(roleModel, "k000", "", "", "");
                    });
                    // Skin data is looked up by the same fixed id k000 and applied to the freshly
                    // pooled model.
                    LuFeiData curCharacterLufeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData("k000");
                    ModelNodeAttrs.changeCharacterSkin(roleModel, curCharacterLufeiData);

                    // Both components sit on the model's first child; the isAWei handler and
                    // RefreshModelCloth use them.
                    switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
                    gameobjectRotationControl = roleModel.transform.GetChild(0).GetComponent<GameobjectRotationControl>();

                });
            }
        }
        // Runs during DoInit after the local function's declaration; each BanBenXianDing value set
        // by RefreshModelCloth goes to BanBenXianDingTips.ShowTips.
        isBanBenXianDing.AddEvent(BanBenXianDingTips.ShowTips);
    }

    public void DoShow()
    {
        // Selects the first entry whose coat or hair is not owned. For example, if entries 0 and 1
        // are fully owned and entry 2 lacks its hair, CurClothIndex becomes 2. If every entry is
        // owned, CurClothIndex keeps its previous value, which is 0 on the first show.
        for (int i = 0; i < RoleModelData.Count; i++)
        {
            if (!CheckIsGetItem(RoleModelData[i].coat) || !CheckIsGetItem(RoleModelData[i].hair))
            {
                CurClothIndex = i;
                break;
            }
        }
        RefreshModelCloth();
        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);
        ShowGobjNextClothGuidePoint(false);
    }

    void RefreshModelCloth()
    {
        // An out-of-range index, including any index on an empty list, leaves the page unchanged.
        if (CurClothIndex >= RoleModelData.Count || CurClothIndex < 0)
        {
            return;
        }
        BlindBoxShopRoleModelData data = RoleModelData[CurClothIndex];
        if (data == null)
        {
            Debug.LogError("模型数据为空,CurClothIndex====" + CurClothIndex.ToString());
            return;
        }
        // Weapon-only entries hide the character and its buttons and show a pooled weapon model
        // instead. The previous weapon is returned to the pool first.
        if (data.JustWeapon)
        {
            gobjRole.SetActiveEx(false);
            BraButtonParent.SetActiveEx(false);
            gobjWeapon.SetActiveEx(true);
            if (_weaponModel != null)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(_weaponModel);
                _weaponModel = null;
            }
            // data.weapon must be a numeric string here, because int.Parse throws a
            // FormatException otherwise.
            ZuoLuoData weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(data.weapon));
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, (gameobject) =>
             {
                 _weaponModel = gameobject;
                 _weaponModel.transform.parent = weaponModelParent;
                 _weaponModel.transform.localPosition = Vector3.zero;
                 _weaponModel.transform.localEulerAngles = Vector3.zero;
                 _weaponModel.transform.localScale = Vector3.one;
                 _weaponModel.gameObject.SetActive(true);
                 _weaponModel.SetLayerEx(22, false);
                 // Without Locate data, the parent keeps whatever scale, position and angles the
                 // last weapon set.
                 if (weapon.Locate != null)
                 {
                     weaponModelParent.localScale = weapon.Locate.IconScale;
                     weaponModelParent.localPosition = weapon.Locate.IconPocation;
                     weaponModelParent.localEulerAngles = weapon.Locate.IconAngles;
                 }
             });
        }
        else
        {
            gobjWeapon.SetActiveEx(false);
            gobjRole.SetActiveEx(true);
            BraButtonParent.SetActiveEx(true);
            // Slots 0 to 4 take coat, pants, hands, shoes and hair. The weapon goes to slot 6
            // further down, and only outside the AWei entry.
            int CurCharacter = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            bool loadFromPool = true;
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 0, data.coat, loadFromPool, false);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 1, data.pants, loadFromPool, false);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 2, data.hands, loadFromPool, false);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 3, data.shoes, loadFromPool, false);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 4, data.hair, loadFromPool, false);
            bool Showar = false;
            // The AWei entry hands animation to the isAWei handler and clears curPlayingAnimation,
            // so the next non-AWei entry always replays its idle clip.
            if (m_BlindBoxService.GetAWeiIndex() == data.Index)
            {
                isAWei.Value = true;
                curPlayingAnimation = "";
            }
            else
            {
                isAWei.Value = false;
                // Defaults to idleNoWeapon. A weapon id other than none equips the weapon, selects
                // idle and marks the joint child for display. The animator restarts only when the
                // clip name changes; for example, two weapon entries in a row keep the running
                // idle.
                string animationName = "idleNoWeapon";
                if (!data.weapon.Equals("none"))
                {
                    animationName = "idle";
                    Showar = true;
                    JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, CurCharacter, 6, data.weapon, loadFromPool, false);
                }
                if (!animationName.Equals(curPlayingAnimation))
                {
                    switchAnimationPlayerInUI.objAnimator.Play(animationName);
                    curPlayingAnimation = animationName;
                }
            }
            // Showar stays false for the AWei entry and for weapon-less entries, which hides the
            // first child under TSMGWorldJoint.
            ModelNodeAttrs attr = roleModel.GetComponent<ModelNodeAttrs>();
            attr.TSMGWorldJoint.GetChild(0).gameObject.SetActive(Showar);
        }

        // Shared tail for both branches. Both name labels get the same localized text, and the
        // index label is given the one-based position with format D2, so index 0 is passed as 1.
        string equipmentName1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(data.EquipmentName);
        LabEquipmentName1.SetTextEx(equipmentName1);
        LabEquipmentName2.SetTextEx(equipmentName1);
        LabEquipIndex.SetTextEx((CurClothIndex + 1).ToStringEX("D2"));
        SprIcon.SetSpriteNameEx(data.icon);
        // Also sets the tips flag and asks the shop manager for this entry's background music.
        isBanBenXianDing.Value = data.BanBenXianDing;
        jinxBlindBoxShopManager.SetBgm(data.BgmName);
    }

    /// <summary>
    /// The id prefix decides the check. Ids starting with e use the ShanZhiData IsGetALL flag. Ids
    /// starting with h pass the part's IsOwn through FaLaoHuHang.JieFaLaoZi and count as owned only
    /// when the result equals UniqueId followed by _8888. Any other prefix returns false, which
    /// DoShow treats as not owned.
    /// </summary>
    bool CheckIsGetItem(string ID)
    {
        if (ID.StartsWith("e"))//衣服
        {
            ShanZhiData shanzhi = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiDataByPartId(ID);
            return shanzhi.IsGetALL;
        }
        else if (ID.StartsWith("h"))//发型
        {
            IPartData hair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByEquipPathId(ID);
            return FaLaoHuHang.JieFaLaoZi(hair.IsOwn).Equals(hair.UniqueId + "_8888");
        }
        return false;
    }
    /// <summary>
    /// Snaps the anchor without tweening; used for the initial placement and for the off-screen
    /// start before each move-in.
    /// </summary>
    void ResetRoleModel(Vector3 vector)
    {
        TweenModelPoint.localPosition = vector;
    }
    /// <summary>
    /// Position in RoleModelData; stays 0 until DoShow or a navigation call changes it.
    /// </summary>
    int CurClothIndex;

    /// <summary>
    /// Toggles the model anchor and the icon root together.
    /// </summary>
    public void ActiveIconAndModel(bool active)
    {
        TweenModelPoint.SetActiveEx(active);
        IconPoint.SetActiveEx(active);
    }
    /// <summary>
    /// Set at the start of a move and cleared at the end of ChangeModel; while it is set, next and
    /// previous clicks are ignored.
    /// </summary>
    bool IsOnMove;
    void NextCloth()
    {
        if (!IsOnMove)
        {
            IsOnMove = true;
            // Wraps to 0 past the end: with 5 entries, 4 becomes 0. With an empty list the index
            // becomes 0, and RefreshModelCloth's range check ignores it.
            CurClothIndex++;
            if (CurClothIndex >= RoleModelData.Count)
            {
                CurClothIndex = 0;
            }
            StartCoroutine(ChangeModel(true));
            // During the guide, an accepted next click hides the guide marker and reports the
            // click to the shop manager.
            if (jinxBlindBoxShopManager.IsInGuide)
            {
                ShowGobjNextClothGuidePoint(false);
                jinxBlindBoxShopManager.ClikcNextClothGuidePoint();
            }
        }
    }

    void PreviousCloth()
    {
        if (!IsOnMove)
        {
            IsOnMove = true;
            // Wraps to the last entry: with 5 entries, 0 becomes 4. On an empty list the index
            // becomes -1, which RefreshModelCloth also rejects.
            CurClothIndex--;
            if (CurClothIndex < 0)
            {
                CurClothIndex = RoleModelData.Count - 1;
            }
            StartCoroutine(ChangeModel(false));
        }
    }

    public void ShowGobjNextClothGuidePoint(bool Show)
    {
        GobjNextClothGuidePoint.SetActiveEx(Show);
    }

    /// <summary>
    /// Runs in this order: out tween, a 0.15 s wait, a snap to the opposite side, the refresh, the
    /// in tween, then a 0.25 s wait before unlocking, so one move blocks input for about 0.4 s.
    /// Clicking right sends the model to x -630 and brings the next one in from x 630; left mirrors
    /// this.
    /// </summary>
    IEnumerator ChangeModel(bool ClickRight)
    {
        mAudioService.StopAudio("SFX_TaskIn");
        mAudioService.PlaytAudio("SFX_TaskIn", 0.6f);
        MoveOutModel(ClickRight);
        Vector3 vector = ClickRight == true ? new Vector3(630, 60, -3600) : new Vector3(-630, 60, -3600);
        yield return new WaitForSeconds(MoveModelUseTime);
        ResetRoleModel(vector);
        RefreshModelCloth();
        MoveInModel();
        yield return new WaitForSeconds(MoveModelUseTime + 0.1f);
        IsOnMove = false;
    }

    void MoveInModel()
    {
        // Enters while growing back to 0.9 scale over MoveModelUseTime.
        TweenModelPoint.DOLocalMove(new Vector3(0, 79.0f, -3000), MoveModelUseTime);
        TweenModelPoint.DOScale(new Vector3(0.9f, 0.9f, 0.9f), MoveModelUseTime);
    }

    void MoveOutModel(bool ClickRight)
    {
        // Leaves while shrinking to 0.75 scale over MoveModelUseTime.
        TweenModelPoint.DOLocalMove(ClickRight == true ? new Vector3(-630, 60, -3600) : new Vector3(630, 60, -3600), MoveModelUseTime);
        TweenModelPoint.DOScale(new Vector3(0.75f, 0.75f, 0.75f), MoveModelUseTime);
    }
    /// <summary>
    /// Name of the clip last started by RefreshModelCloth; the empty value makes the next
    /// comparison replay.
    /// </summary>
    string curPlayingAnimation = "";
}
