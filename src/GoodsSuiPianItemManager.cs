/*
 * Shows a fragment reward. The _SuiPian marker is removed from rewardType and the id is routed by
 * prefix to a ZuoLuo, ShanZhi, hair or ZiTai view. That view alone is shown, and the count is
 * written to a label. Unlike GoodsInfoItemManager, there is no detail button and no popup.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 碎片控制器，
/// </summary>
public class GoodsSuiPianItemManager : MonoBehaviour
{
    [SerializeField]
    [CustomLabel("武器节点", 0)]
    private ZuoLuoGoodsInfoUIViewModel ZuoLuoInfoVM;

    [SerializeField]
    [CustomLabel("发型节点", 0)]
    private ShanZhiGoodsInfoUIViewModel HairInfoVM;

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
    [CustomLabel("姿态节点", 0)]
    private ZiTaiGoodsInfoUIViewModel ZiTaiInfoVM;

    [SerializeField]
    [CustomLabel("碎片数量", 0)]
    private UILabel labSuiPianCount;

    /// <summary>
    /// async void, so callers cannot await it; the count label is written only after the chosen
    /// view has finished filling.
    /// </summary>
    public async void SetRewardInfo(JinxReward reward)
    {
        // Every occurrence of _SuiPian is removed, so E1012_SuiPian becomes E1012, which the e
        // branch then lowercases to e1012 before lookup.
        var rewardType = reward.rewardType.Replace("_SuiPian", "");
        var rewardCount = reward.rewardCount;

        if (rewardType.StartsWith("w")||rewardType.StartsWith("W"))
        {
            reward = new JinxReward(){
                rewardType = rewardType.ToLower(),
                rewardCount = rewardCount
            };
            await SetRewardInfo(reward, ZuoLuoInfoVM);
        }else if (rewardType.StartsWith("e")||rewardType.StartsWith("E"))
        {
            reward = new JinxReward(){
                rewardType = rewardType.ToLower(),
                rewardCount = rewardCount
            };

            var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(reward.rewardType);
            ShanZhiGoodsInfoUIViewModel targetInfoVM;
            // PartType is read without a null check, so the lowercased id must resolve to part
            // data; unassigned extra views fall back to ShanZhiInfoVM.
            switch (partData.PartType)
            {
                case ZBPartType.ShouTao:
                    targetInfoVM =  ShanZhi1InfoVM == null ? ShanZhiInfoVM : ShanZhi1InfoVM;
                    break;
                case ZBPartType.KuZi:
                    targetInfoVM = ShanZhi2InfoVM == null ? ShanZhiInfoVM : ShanZhi2InfoVM;
                    break;
                case ZBPartType.XieZi:
                    targetInfoVM = ShanZhi3InfoVM == null ? ShanZhiInfoVM : ShanZhi3InfoVM;
                    break;
                default:
                    targetInfoVM = ShanZhiInfoVM;
                    break;
            }
            
            await SetRewardInfo(reward, targetInfoVM);
        }
        else if (rewardType.StartsWith("h")||rewardType.StartsWith("H"))
        {
            reward = new JinxReward(){
                rewardType = rewardType.ToLower(),
                rewardCount = rewardCount
            };
            await SetRewardInfo(reward, HairInfoVM);
        }
        else if (rewardType.StartsWith("Pose_e"))
        {
            // Pose ids keep their original case.
            reward = new JinxReward()
            {
                rewardType = rewardType,
                rewardCount = rewardCount
            };
            await SetRewardInfo(reward, ZiTaiInfoVM);
        }
        
        // Ids matching no branch show no view and only update the count. The count is the original
        // one, since each rebuilt reward copies it.
        labSuiPianCount.SetTextEx(reward.rewardCount);
    }

    private async Task SetRewardInfo(JinxReward reward, IGoodsInfoUIViewModel infoVM)
    {
        await infoVM.SetRewardInfo(reward);
        // ZuoLuoInfoVM, ShanZhiInfoVM, HairInfoVM and ZiTaiInfoVM are used without null checks and
        // must be assigned; only the ShanZhi1 to ShanZhi3 views may be left empty.
        ZuoLuoInfoVM.ShowView(infoVM.Equals(ZuoLuoInfoVM));
        ShanZhiInfoVM.ShowView(infoVM.Equals(ShanZhiInfoVM));
        if (ShanZhi1InfoVM != null) ShanZhi1InfoVM.ShowView(infoVM.Equals(ShanZhi1InfoVM));
        if (ShanZhi2InfoVM != null) ShanZhi2InfoVM.ShowView(infoVM.Equals(ShanZhi2InfoVM));
        if (ShanZhi3InfoVM != null) ShanZhi3InfoVM.ShowView(infoVM.Equals(ShanZhi3InfoVM));
        HairInfoVM.ShowView(infoVM.Equals(HairInfoVM));
        ZiTaiInfoVM.ShowView(infoVM.Equals(ZiTaiInfoVM));
    }
}
