/*
 * Shows one reward in a bag slot. It picks one of several serialized view models from the prefix
 * of rewardType, fills that view and hides all the others. The chosen view's own detail handler is
 * stored for OnClickDetailBtn, while SetOnClickDetailBtn gives the ZuoLuo, ShanZhi and hair views
 * callbacks that open popups. Popups are opened with OnCloseDetailWindow, which relays to the
 * callback SetOnCloseDetailWindowCallback last stored.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 背包里的道具控制器
/// </summary>
public class GoodsInfoItemManager : MonoBehaviour
{
    /// <summary>
    /// Layer applied to the models of the ZuoLuo, ShanZhi and hair views after they are filled.
    /// </summary>
    [SerializeField]
    [CustomLabel("模型的Layer", 0)]
    private LayerEnum modelLayer = LayerEnum.particle;
    [SerializeField]
    [CustomLabel("武器节点", 0)]
    private ZuoLuoGoodsInfoUIViewModel ZuoLuoInfoVM;

    [SerializeField]
    [CustomLabel("发型节点", 0)]
    private ShanZhiGoodsInfoUIViewModel HairInfoVM;

    /// <summary>
    /// Default view for e ids; the three views below are optional and fall back to this one when
    /// unassigned.
    /// </summary>
    [SerializeField]
    [CustomLabel("上衣", 0)]
    private ShanZhiGoodsInfoUIViewModel ShanZhiInfoVM;
    
    [SerializeField]
    [CustomLabel("手套", 0)]
    private ShanZhiGoodsInfoUIViewModel ShanZhi1InfoVM;
    
    [SerializeField]
    [CustomLabel("裤子", 0)]
    private ShanZhiGoodsInfoUIViewModel ShanZhi2InfoVM;
    
    [SerializeField]
    [CustomLabel("鞋子", 0)]
    private ShanZhiGoodsInfoUIViewModel ShanZhi3InfoVM;

    [SerializeField]
    [CustomLabel("头像节点", 0)]
    private TouXiangGoodsInfoUIViewModel TouXiangInfoVM;

    [SerializeField]
    [CustomLabel("皮肤节点", 0)]
    private MakeUpGoodsInfoUIViewModel MakeUpInfoVM;

    [SerializeField]
    [CustomLabel("姿态节点", 0)]
    private ZiTaiGoodsInfoUIViewModel ZiTaiInfoVM;
    
    [SerializeField]
    [CustomLabel("排行榜牌节点", 0)]
    private LeaderboardCardGoodsInfoUIViewModel LeaderboardCardVM;

    [SerializeField]
    [CustomLabel("其他节点", 0)]
    private NormalGoodsInfoUIViewModel OtherInfoVM;
    
    [SerializeField]
    [CustomLabel("道具详情按钮", 0)]
    private GameObject detailBtn;
    
    /// <summary>
    /// Set by SetOnCloseDetailWindowCallback, and each new call replaces it; invoked when a popup
    /// opened here closes.
    /// </summary>
    private Action onCloseDetailWindow;
    /// <summary>
    /// Handler of the view chosen by the last SetRewardInfo; null until then.
    /// </summary>
    private Action onClickDetailBtn;
    
    /// <summary>
    /// 根据道具的类型不同。设置展示不同的UI界面
    /// </summary>
    /// <param name="reward"></param>
    public virtual async Task SetRewardInfo(JinxReward reward)
    {
        // Hidden first so that only the w and e branches, which turn it back on, leave it visible.
        detailBtn.SetActiveEx(false);
        // Single-letter prefixes match either case, while FD, k, Pose_e and LC_ are
        // case-sensitive. The first matching branch wins, and anything unmatched uses OtherInfoVM.
        if (reward.rewardType.StartsWith("a")||reward.rewardType.StartsWith("A"))
        {
            await SetRewardInfo(reward, TouXiangInfoVM);
        }else if (reward.rewardType.StartsWith("w")||reward.rewardType.StartsWith("W"))
        {
            await SetRewardInfo(reward, ZuoLuoInfoVM);
            ZuoLuoInfoVM.SetModelLayer(modelLayer);
            detailBtn.SetActiveEx(true);
        }
        else if (reward.rewardType.StartsWith("e")||reward.rewardType.StartsWith("E"))
        {
            // The id must resolve to part data, since PartType is read without a null check. A
            // ShouTao part with ShanZhi1InfoVM unassigned is shown in ShanZhiInfoVM.
            var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(reward.rewardType);
            ShanZhiGoodsInfoUIViewModel targetInfoVM;
            switch (partData.PartType)
            {
                case ZBPartType.ShouTao:
                    targetInfoVM = ShanZhi1InfoVM == null ? ShanZhiInfoVM : ShanZhi1InfoVM;
                    break;
                case ZBPartType.KuZi:
                    targetInfoVM =  ShanZhi2InfoVM == null ? ShanZhiInfoVM : ShanZhi2InfoVM;
                    break;
                case ZBPartType.XieZi:
                    targetInfoVM = ShanZhi3InfoVM == null ? ShanZhiInfoVM : ShanZhi3InfoVM;
                    break;
                default:
                    targetInfoVM = ShanZhiInfoVM;
                    break;
            }
            
            await SetRewardInfo(reward, targetInfoVM);
            targetInfoVM.SetModelLayer(modelLayer);
            detailBtn.SetActiveEx(true);
        }
        else if (reward.rewardType.StartsWith("h")||reward.rewardType.StartsWith("H"))
        {
            await SetRewardInfo(reward, HairInfoVM);
            HairInfoVM.SetModelLayer(modelLayer);
        }
        else if (reward.rewardType.StartsWith("FD")||reward.rewardType.StartsWith("k"))//fd就是皮肤装扮
        {
            await SetRewardInfo(reward, MakeUpInfoVM);
        }
        else if (reward.rewardType.StartsWith("Pose_e"))
        {
            // The cast gives both operands of the conditional a common type; OtherInfoVM is used
            // when ZiTaiInfoVM is not assigned.
            await SetRewardInfo(reward,ZiTaiInfoVM == null?(IGoodsInfoUIViewModel)OtherInfoVM:ZiTaiInfoVM);
        }
        else if (reward.rewardType.StartsWith("LC_"))
        {
            await SetRewardInfo(reward,LeaderboardCardVM == null?(IGoodsInfoUIViewModel)OtherInfoVM:LeaderboardCardVM);
        }
        else
        {
            await SetRewardInfo(reward, OtherInfoVM);
        }

        // Registered after every fill, so the popup callbacks are in place whichever view was
        // chosen.
        SetOnClickDetailBtn();
    }

    /// <summary>
    /// Awaits the fill first, then records the view's detail handler. It then calls ShowView on
    /// every assigned view, passing true only for the one equal to infoVM, so only the chosen view
    /// is shown. The null checks let any slot be left unassigned.
    /// </summary>
    private async Task SetRewardInfo(JinxReward reward, IGoodsInfoUIViewModel infoVM)
    {
        await infoVM.SetRewardInfo(reward);
        onClickDetailBtn = infoVM.OnClickDetailBtn;
        if (ZuoLuoInfoVM != null)
        {
            ZuoLuoInfoVM.ShowView(infoVM.Equals(ZuoLuoInfoVM));
        }

        if (ShanZhiInfoVM != null)
        {
            ShanZhiInfoVM.ShowView(infoVM.Equals(ShanZhiInfoVM));
        }

        if (ShanZhi1InfoVM != null)
        {
            ShanZhi1InfoVM.ShowView(infoVM.Equals(ShanZhi1InfoVM));
        }
        
        if (ShanZhi2InfoVM != null)
        {
            ShanZhi2InfoVM.ShowView(infoVM.Equals(ShanZhi2InfoVM));
        }
        
        if (ShanZhi3InfoVM != null)
        {
            ShanZhi3InfoVM.ShowView(infoVM.Equals(ShanZhi3InfoVM));
        }
        
        if (HairInfoVM != null)
        {
            HairInfoVM.ShowView(infoVM.Equals(HairInfoVM));
        }

        if (TouXiangInfoVM != null)
        {
            TouXiangInfoVM.ShowView(infoVM.Equals(TouXiangInfoVM));
        }
        
        if (MakeUpInfoVM!=null)
        {
            MakeUpInfoVM.ShowView(infoVM.Equals(MakeUpInfoVM));
        }

        if (ZiTaiInfoVM != null)
        {
            ZiTaiInfoVM.ShowView(infoVM.Equals(ZiTaiInfoVM));
        }

        if (LeaderboardCardVM != null)
        {
            LeaderboardCardVM.ShowView(infoVM.Equals(LeaderboardCardVM));
        }

        if (OtherInfoVM != null)
        {
            OtherInfoVM.ShowView(infoVM.Equals(OtherInfoVM));
        }
    }

    private void SetOnClickDetailBtn()
    {
        // Only the ZuoLuo view and the ShanZhi and hair views get popup callbacks here.
        if (ZuoLuoInfoVM != null)
        {
            ZuoLuoInfoVM.SetOnClickDetailBtn(OnClickWeaponDetailBtn);
        }
        if (ShanZhiInfoVM != null)
        {
            ShanZhiInfoVM.SetOnClickDetailBtn(OnClickShanZhiDetailBtn);
        }

        if (ShanZhi1InfoVM != null)
        {
            ShanZhi1InfoVM.SetOnClickDetailBtn(OnClickShanZhiDetailBtn);
        }
        
        if (ShanZhi2InfoVM != null)
        {
            ShanZhi2InfoVM.SetOnClickDetailBtn(OnClickShanZhiDetailBtn);
        }
        
        if (ShanZhi3InfoVM != null)
        {
            ShanZhi3InfoVM.SetOnClickDetailBtn(OnClickShanZhiDetailBtn);
        }
        
        if (HairInfoVM != null)
        {
            HairInfoVM.SetOnClickDetailBtn(OnClickShanZhiDetailBtn);
        }
    }

    /// <summary>
    /// Forwards to the handler stored for the last shown view; before any SetRewardInfo it does
    /// nothing.
    /// </summary>
    public void OnClickDetailBtn()
    {
        onClickDetailBtn?.Invoke();
    }
    
    private void OnClickWeaponDetailBtn(ZuoLuoData data)
    {
        // A null data argument opens nothing.
        if (data != null)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(data,OnCloseDetailWindow);
        }
    }

    private void OnClickShanZhiDetailBtn(Dictionary<ZBPartType,IPartData> partDatas,string EquipmentName)
    {
        if (partDatas != null)
        {
            // The controller arrives through a callback. Its display is initialised first, then
            // filled with a model built from partDatas and the given suit name. The icon and intro
            // are left empty and the get button is hidden, and only then is the display shown.
            JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController( async obj =>
            {
                await obj.InitModelDisplay();
                var ShanZhiInfo = new BuildRoleModelInfo(partDatas);
                obj.SetRoleModelInfo(ShanZhiInfo);
                obj.ShowGetButton(false);
                obj.SetSuitName(EquipmentName);
                obj.SetIcon("");
                obj.SetIntro("");
                obj.SetOnCloseWindow(OnCloseDetailWindow);
                obj.ShowModelDisplay();
            });
        }
    }

    public void SetOnCloseDetailWindowCallback(Action callback)
    {
        onCloseDetailWindow = callback;
    }

    private void OnCloseDetailWindow()
    {
        // Does nothing when no callback has been set.
        onCloseDetailWindow?.Invoke();
    }
}
