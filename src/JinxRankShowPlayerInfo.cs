/*
 * Shows a player's detail page with a dressed, posed 3D character model. Each public overload
 * picks a PlayerInfoDetail: the local player, a chat entry, a rank item or an event result. All of
 * them then take the same path, where a missing detail shows a failure popup. Otherwise the
 * callbacks are stored, the model is dressed and the view model filled, then the window is shown
 * and the back action is bound to closing. Dressing writes global TuiType and MeiMao values, and
 * closing the page restores them. The pooled model persists between pages and is re-dressed each
 * time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;

public class JinxRankShowPlayerInfo : MonoBehaviour
{
    [SerializeField] private GameObject WinPapa;
    [SerializeField] private GameObject modelContainer;//模型容器
    [SerializeField] private PlayerInfoDetailUIViewModel infoDetailVM;

    /// <summary>
    /// Taken from the pool the first time a page is shown and reused after that. switchMotion lives
    /// on its first child.
    /// </summary>
    private GameObject roleModel = null;//角色模型
    private SwitchAnimationPlayerInUI switchMotion = null;

    private GameObject userIconPre;
    private PlayerInfoDetail playerinfo = null;

    private Action mOnCloseWindow = null;//关闭回调
    private Action<YueKaState> mOnBuyYueKaSuccess = null;//购买月卡回调
    
    private AudioService mAudioService
    {
        // Looked up from the service factory on each access, with no caching.
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    /// <summary>
    /// 显示自身的信息
    /// </summary>
    public async Task ShowPlayerInfoPage(bool _isSelf, LiaoTianPlayerInfoDetail data = null, Action onCloseWindow = null, Action<YueKaState> onBuyYueKaSuccess = null)
    {
        // When _isSelf is false and data is null, playerinfo stays null and the common path shows
        // the failure popup.
        playerinfo = _isSelf ? PlayerInfoDetail.BuildSelfPlayerInfoDetail() : data;
        
        await ShowPlayerInfoPageCommon(onCloseWindow, onBuyYueKaSuccess);
    }

    public async Task ShowPlayerInfoPage(JINXRankItemInfo info, bool _isSelf, Action onCloseWindow, Action<YueKaState> onBuyYueKaSuccess)
    {
        playerinfo = null;

        if (_isSelf)
        {
            playerinfo = PlayerInfoDetail.BuildSelfPlayerInfoDetail();
        }
        else
        {
            // Another player's detail is built only when exts is non-empty. Otherwise the failure
            // popup appears instead of the page.
            if (!string.IsNullOrEmpty(info.exts))
            {
                playerinfo = EventPlayerInfoDetail.BuildOtherEventPlayerInfoDetail(info);
            }
        }
        await ShowPlayerInfoPageCommon(onCloseWindow, onBuyYueKaSuccess);
    }

    public async Task ShowPlayerInfoPage(EventResult Player, bool _isSelf, Action onCloseWindow, Action<YueKaState> onBuyYueKaSuccess)
    {
        playerinfo = null;

        if (_isSelf)
        {
            playerinfo = PlayerInfoDetail.BuildSelfPlayerInfoDetail();
        }
        else
        {
            if (!string.IsNullOrEmpty(Player.exts))
            {
                playerinfo = EventPlayerInfoDetail.BuildOtherEventPlayerInfoDetail(Player);
            }
        }
        // This is the only overload that passes 2 for WhereShare; the others use the default 1.
        // The value is only passed on to the view model.
        await ShowPlayerInfoPageCommon(onCloseWindow, onBuyYueKaSuccess,2);
    }
    


    private async Task ShowPlayerInfoPageCommon(Action onCloseWindow, Action<YueKaState> onBuyYueKaSuccess,int WhereShare=1)
    {
        // Callbacks are stored only when a detail exists. The window is shown only after the
        // awaited refresh finishes, so the model is dressed before it appears.
        if (playerinfo == null)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("JinxCommonPopup_SimplePopup_GetPlayerInfoFail");
        }
        else
        {
            mOnCloseWindow = onCloseWindow;
            mOnBuyYueKaSuccess = onBuyYueKaSuccess;

            await RefreshAllDataData(WhereShare);

            ShowUI(true);
            SetRankPlayerInfoReturnBtn();
        }
    }

    void SetRankPlayerInfoReturnBtn()
    {
        // Makes the back action call ClosePlayerInfoPage. It is called again when the YueKa window
        // hands control back.
        QiXunADManager.SetonClickAndBackBth(ClosePlayerInfoPage);
    }

    async Task RefreshAllDataData(int WhereShare=1)
    {
        // The model prefab comes from the role service's default character id, not from
        // playerinfo. Only parts, skin, pose and related values come from the shown player.
        string characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        JinxCharacterData characterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterId);//配置
        await SetRoleModel(characterData, playerinfo);

        infoDetailVM.SetPlayerInfoDetail(playerinfo,WhereShare);
    }

    private async Task SetRoleModel(JinxCharacterData characterData,PlayerInfoDetail _playerinfo)
    {
        if (roleModel == null)
        {
            // Placement, scale and animator setup happen only here, on the first fetch. Later
            // calls reuse and re-dress the same instance.
            roleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(characterData.characterPrefabName, bornTransform: null, localTransform: null, true, false);
            roleModel.transform.parent = modelContainer.transform;
            roleModel.transform.localPosition = new Vector3(0, -332, 0);
            roleModel.transform.localEulerAngles = new Vector3(0, 0, 0);
            roleModel.transform.localScale = Vector3.one * 475;
            roleModel.gameObject.SetActive(true);
            switchMotion = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            switchMotion.SetAnimationControllerToRankPage(false);
        }

        ModelNodeAttrs MNA = roleModel.GetComponent<ModelNodeAttrs>();
        MNA.TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);

        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        bool isFromRankPlayinfo = true;
        List<IPartData> partList = new List<IPartData>();

        // Parts are applied in order, each one awaited: four equipment slots found by id, then
        // hair found by prefab name. partList gathers these five parts for the animator call
        // below.
        var part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_playerinfo.EquipmenPart0);
        partList.Add(part);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart2(roleModel, chanaracterId, part, isFromRankPlayinfo, false, _playerinfo.IsSexyMode);

        part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_playerinfo.EquipmenPart1);
        partList.Add(part);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart2(roleModel, chanaracterId, part, isFromRankPlayinfo, false, _playerinfo.IsSexyMode);

        part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_playerinfo.EquipmenPart2);
        partList.Add(part);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart2(roleModel, chanaracterId, part, isFromRankPlayinfo, false, _playerinfo.IsSexyMode);

        part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_playerinfo.EquipmenPart3);
        partList.Add(part);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart2(roleModel, chanaracterId, part, isFromRankPlayinfo, false, _playerinfo.IsSexyMode);

        part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPrefabName(_playerinfo.HairID);
        partList.Add(part);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart2(roleModel, chanaracterId, part, isFromRankPlayinfo, false, _playerinfo.IsSexyMode);
                
        // The weapon goes through the other compounder method, with the fixed argument 6 and the
        // weapon id as a string.
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, chanaracterId, 6, _playerinfo.WeaponID.ToString(), isFromRankPlayinfo, false);

        // These three calls overwrite global state with the shown player's values.
        // ClosePlayerInfoPage puts the defaults back.
        SingleTon<UIDataGlobe>.ShareSingleTon.BindTuiType.Value = _playerinfo.TuiType;
        CharacterControlVec3.SetCurTuiType(_playerinfo.TuiType);
        MeiMaoControll.SetMeiMaoIndex(_playerinfo.MeiMaoIndex);
        ModelNodeAttrs.changeCharacterSkin(
               roleModel,
               _playerinfo.SkinID,
               _playerinfo.PlayerCureEyeGoodsListID,
               _playerinfo.PlayerCureMouthGoodsListID,
               _playerinfo.PlayerCurEyeShadowGoodsListID,
               _playerinfo.PlayerCureEye2GoodsListID
            );



        //处理变身状态
        ShanZhiZiTaiConfig ziTaiConfig = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiZiTaiConfig(_playerinfo.ZiTaiConfigId);
        if (ziTaiConfig!=null)
        {
            // Two specific pose ids swap the config for wrapper types. The first one reads the
            // first YuShe entry, so that list must not be empty. A null config is passed on
            // unchanged.
            if (ziTaiConfig.ZiTaiId == "Pose_e66")
            {
                List<ShanZhiYuSheData> yushedatas = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetYuSheDatas();
                ziTaiConfig = new ShanZhiZiTaiConfig_HenShin(ziTaiConfig, yushedatas[0]);
            }
            else if (ziTaiConfig.ZiTaiId == "Pose_e84")
            {
                ziTaiConfig = new ShanZhiZiTaiConfig_Sailor(ziTaiConfig);

            }
        }
      
        MNA.PlayShanZhiAnimator(ziTaiConfig, _playerinfo.WeaponID, (bool canShowWeapon) =>
        {
            // The weapon, DaoGuang and Tuowei roots are toggled together. The view model's weapon
            // display is shown exactly when those roots are hidden.
            MNA.trsfRootWeapon.SetActiveEx(canShowWeapon);
            MNA.trsfRootDaoGuang.SetActiveEx(canShowWeapon);
            MNA.trsfRootTuowei.SetActiveEx(canShowWeapon);

            infoDetailVM.ShowWeaponModel(!canShowWeapon);

        }, 
        needPlayQianZhi: true, curPartList: partList);
        //尾巴居中层
        NGUITools.SetChildLayer(MNA.trsfRootTuowei, 8);
    }

    //点击了返回按钮
    void ClosePlayerInfoPage()
    {
        // The close callback runs before the animation is finished and the window hidden. The last
        // steps restore TuiType from the game statistics service and reset the MeiMao index.
        if (mOnCloseWindow != null)
            mOnCloseWindow();

        // If no page was ever filled, roleModel is still null and the ?. skips this call.
        roleModel?.GetComponent<ModelNodeAttrs>().FinishQianZhiDongHua();

        ShowUI(false);

        CharacterControlVec3.ResetCurTuiType();
        SingleTon<UIDataGlobe>.ShareSingleTon.BindTuiType.Value = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType();

        MeiMaoControll.ResetMeiMaoIndex();
    }

    public void ShowUI(bool NeedShow)
    {
        WinPapa.SetActiveEx(NeedShow);
    }

    private void setWeaponQuality(ZuoLuoData weapon, UISprite sprite)
    {
        // Maps each grade from C to SS to its frame sprite. Any other grade gets the C sprite and
        // logs an error.
        switch (weapon.PinJie)
        {
            case ItemPinJie.C:
                sprite.spriteName = "Player_wuqi_pinjie_Bai";
                break;
            case ItemPinJie.B:
                sprite.spriteName = "Player_wuqi_pinjie_Lv";
                break;
            case ItemPinJie.A:
                sprite.spriteName = "Player_wuqi_pinjie_Lan";
                break;
            case ItemPinJie.S:
                sprite.spriteName = "Player_wuqi_pinjie_Zi";
                break;
            case ItemPinJie.SS:
                sprite.spriteName = "Player_wuqi_pinjie_Huang";
                break;
            default:
                sprite.spriteName = "Player_wuqi_pinjie_Bai";
                Debug.LogError(" here comes panic!!!");
                break;
        }
    }

    private void OnClickYueKaBtn()
    {
        // The value passed to the window is the player's YueKaId joined with this configured
        // string, run through QiaoGeNiuBi.BoJiBan.
        var yueKaMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();

        JinxCommonPopup.jinxCommonPopupInstance.ShowYueKaWindow
        (
            QiaoGeNiuBi.BoJiBan(playerinfo.YueKaId + yueKaMiYao),
            (YueKaState state) =>
            {
                // The reported state is forwarded to the caller's callback if one is set, and the
                // YueKa button is then disabled.
                if (mOnBuyYueKaSuccess != null)
                    mOnBuyYueKaSuccess(state);

                EnableYueKaBtn(false);
            },
            () => { gameObject.SetActive(false); },
            () =>
            {
                // Besides showing this object again, this rebinds the back action so it closes
                // this page.
                gameObject.SetActive(true);
                SetRankPlayerInfoReturnBtn();
            },
            null
        );
    }

    private void EnableYueKaBtn(bool _enable)
    {
        infoDetailVM.EnableYueKaBtn(_enable);
    }
}
