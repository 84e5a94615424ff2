/*
 * Drives one DuiHuan entry. SetDuiHuanItem reads the stored reward strings back through
 * QiaoGeNiuBi.LianHuaQingWenstr, strips the current config key, and fills the reward icon, cost
 * and preview button. Cost and got state are bindable properties wired to the view in OnInite, so
 * setting their values updates the view. Clicks are forwarded to the owner's callback. The preview
 * button opens either a weapon detail window or a role model dressed with the reward.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(FenChenDuiHuanItemUIView))]
public class FenChenDuiHuanItemUIViewModel : BrireRel.ViewModeBase<FenChenDuiHuanItemUIView>
{
    [SerializeField] private GoodsInfoItemManager RewardUi;
    
    public FenChenDuiHuanData CurData { get; private set; }

    private Action<FenChenDuiHuanItemUIViewModel> onClickDuiHuanItem;
    private Action mOnCloseYuLanWindow;

    private BindableProperty<int> duiHuanCost = new BindableProperty<int>(true, 0);

    private BindableProperty<bool> isGot = new BindableProperty<bool>(true, false);
    
    private FenChenDataManager fenChenDataManager =>
        JinxServiceFactory.SharedJinxServiceFactory().GetFenChenDataManager();

    protected override void OnInite()
    {
        duiHuanCost.AddEvent(mUIView.SetLabCost, -1);
        isGot.AddEvent(mUIView.SetItemGotStatus, -1);
    }

    public void SetDuiHuanItem(FenChenDuiHuanData data, Action<FenChenDuiHuanItemUIViewModel> onClick,
                               Action onCloseYuLanWindow)
    {
        CurData = data;
        onClickDuiHuanItem = onClick;
        mOnCloseYuLanWindow = onCloseYuLanWindow;

        var curKey = fenChenDataManager.GetCurDuiHuanConfigMiYao();
        // Each stored string goes through LianHuaQingWenstr, and then every occurrence of the key
        // is removed, leaving the plain reward type, count or cost.
        var realRewardTye = QiaoGeNiuBi.LianHuaQingWenstr(data.RewardType).Replace(curKey, "");
        var realRewardCount = QiaoGeNiuBi.LianHuaQingWenstr(data.RewardCount).Replace(curKey, "");
        var realRewardCost = QiaoGeNiuBi.LianHuaQingWenstr(data.DuiHuanCost).Replace(curKey, "");
        
        RewardUi.SetRewardInfo(new JinxReward
        {
            rewardType = realRewardTye,
            rewardCount = IntTool.Parse(realRewardCount)
        });
        duiHuanCost.Value = IntTool.Parse(realRewardCost);
        // Only types starting with "e", "w" or "h" get a preview button, which matches the cases
        // handled in OnClickYuLanBtn.
        mUIView.ShowGobjYuLanBtn(realRewardTye.StartsWith("e") || realRewardTye.StartsWith("w") || realRewardTye.StartsWith("h"));
    }

    public void SetIsGot(bool _isGot)
    {
        isGot.Value = _isGot;
    }

    private void ClickDuiHuanItem()
    {
        // Hands this entry to the owner, which can read CurData. Nothing happens if no callback
        // was given.
        onClickDuiHuanItem?.Invoke(this);
    }

    private void OnClickYuLanBtn()
    {
        var curKey = fenChenDataManager.GetCurDuiHuanConfigMiYao();
        var realRewardTye = QiaoGeNiuBi.LianHuaQingWenstr(CurData.RewardType).Replace(curKey, "");
        if (realRewardTye.StartsWith("w"))
        {
            ZuoLuoData zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                .GetZuoLuoData(IntTool.Parse(realRewardTye.Replace("w","")));
            JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(zuoLuoData, mOnCloseYuLanWindow);
        }else if (realRewardTye.StartsWith("e") || realRewardTye.StartsWith("h"))
        {
            YuLanShanZhi(realRewardTye);
        }
    }
    
    /// <summary>
    /// Looks the reward up as a whole ShanZhi first, then falls back to a single part.
    /// </summary>
    private void YuLanShanZhi(string RewardType)
    {
        ShanZhiData shanZhiData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                                                    .GetShanZhiDataByPartId(RewardType);

        BuildRoleModelInfo mModelInfo = new BuildRoleModelInfo();
        string shanZhiName = "";
        mModelInfo.weapon = "";
        // No ShanZhi matches this part id, so it is shown as a single part. That part is applied,
        // and every other slot is filled from GetDefaultEquipmentParts(0).
        if (shanZhiData == null)
        {
            IPartData partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(RewardType);
            
            pvSetModelInfoPart(partData.PartType, partData.RoleModelEquipPrefabId);
            
            foreach (IPartData data in JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetDefaultEquipmentParts(0).Values)
            {
                // Skips the default of the previewed part's type so it does not overwrite the
                // reward part.
                if (data.PartType != partData.PartType)
                {
                    pvSetModelInfoPart(data.PartType, data.RoleModelEquipPrefabId);
                }
            }
            
            shanZhiName = partData.PartName;
        }
        else
        {
            foreach (IPartData data in shanZhiData.PartDataList)
            {
                pvSetModelInfoPart(data.PartType, data.RoleModelEquipPrefabId);
            }
            shanZhiName = shanZhiData.EquipmentName;
        }
        
        
        // Maps a part type to its slot on the model info. Any other part type is ignored.
        void pvSetModelInfoPart(ZBPartType partType, string value)
        {
            switch (partType)
            {
                case ZBPartType.YiFu:
                    mModelInfo.equipment_0 = value;
                    break;
                case ZBPartType.ShouTao:
                    mModelInfo.equipment_1 = value;
                    break;
                case ZBPartType.KuZi:
                    mModelInfo.equipment_2 = value;
                    break;
                case ZBPartType.XieZi:
                    mModelInfo.equipment_3 = value;
                    break;
                case ZBPartType.FaXing:
                    mModelInfo.hair = value;
                    break;
            }
        }

        JinxCommonPopup.jinxCommonPopupInstance.GetRoleModelDisplayController(async obj =>
        {
            // The display is initialised before the model info is applied. The get button is then
            // hidden, the icon and intro are cleared, and the close callback is passed on.
            await obj.InitModelDisplay();

            obj.SetRoleModelInfo(mModelInfo);

            obj.ShowGetButton(false);
           obj.SetSuitName(shanZhiName);
            obj.SetIcon("");
            obj.SetIntro("");
            obj.SetOnCloseWindow(mOnCloseYuLanWindow);
            obj.ShowModelDisplay();
        });
    }
}
