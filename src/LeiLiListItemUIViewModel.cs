/*
 * Fills one level row's view with the level number, icon and stars from a LeiLiConfigData, then
 * compares that level with the current level from the LeiLi data manager. The result, Finish, Now
 * or WeiLai, sets the view's future and current flags and decides which reward slots in
 * JiangLiLieBiao show as got. SetHuiZhangShuJu must run before LeiLiNumber is read, because both
 * use huiZhangShuJu.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 会员列表每一行数据
/// </summary>
[RequireComponent(typeof(LeiLiListItemUIView))]
public class LeiLiListItemUIViewModel : ViewModeBase<LeiLiListItemUIView>
{
    /// <summary>
    /// SetRewardIsGot indexes this list directly, so rewardId must be a valid slot index.
    /// </summary>
    [SerializeField] private List<LeiLiLieBiaoGift> JiangLiLieBiao;

    private LeiLiConfigData huiZhangShuJu;

    /// <summary>
    /// Fetched from the service factory on every access rather than cached.
    /// </summary>
    private LeiLiAllDataManager leiLiDataManager =>
        JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager();

    public int LeiLiNumber => huiZhangShuJu.Level;

    public void SetRewardIsGot(int rewardId)
    {
        JiangLiLieBiao[rewardId].ShowGot(true);
    }

    public void SetHuiZhangShuJu(LeiLiConfigData _huiZhangShuJu)
    {
        huiZhangShuJu = _huiZhangShuJu;
        mUIView.SetLabNumber(huiZhangShuJu.Level);
        mUIView.SetSprHuiZhangIcon(huiZhangShuJu.IconName);
        mUIView.SetStarCount(huiZhangShuJu.StarCount);
        // Example: with current level 5, a level 3 row is Finish, level 5 is Now and level 7 is
        // WeiLai.
        var nowLevel = leiLiDataManager.GetCurLeiLiData().Level;
        LeiLiType leiLiType = LeiLiType.Now;
        if (huiZhangShuJu.Level < nowLevel)
        {
            leiLiType = LeiLiType.Finish;
        }
        else if (huiZhangShuJu.Level > nowLevel)
        {
            leiLiType = LeiLiType.WeiLai;
        }

        SetIsFuture(leiLiType == LeiLiType.WeiLai);
        SetIsNow(leiLiType == LeiLiType.Now);
        RefreshJiangLiUi(leiLiType);
    }

    /// <summary>
    /// 设置是否为未来的类型
    /// </summary>
    public void SetIsFuture(bool isFuture)
    {
        mUIView.SetHuiZhangStatus(isFuture);
    }

    /// <summary>
    /// 设置是否显示正在进行中的ui
    /// </summary>
    public void SetIsNow(bool isNow)
    {
        mUIView.SetIsNow(isNow);
    }

    /// <summary>
    /// 设置奖励列表数据
    /// </summary>
    private void RefreshJiangLiUi(LeiLiType leiLiType)
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // An empty or "-1" user id ends the refresh early and leaves the reward widgets unchanged.
        if (string.IsNullOrEmpty(uid) || "-1".Equals(uid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var getRewardXuHao = leiLiDataManager.GetCurGetRewardXuHaoMi().JieFaLaoZheng();
        for (int i = 0; i < JiangLiLieBiao.Count; i++)
        {
            var jiangLiUi = JiangLiLieBiao[i];
            // Example: with 4 reward configs, slots 0 to 2 are filled and shown, and every later
            // slot is hidden.
            if (i < huiZhangShuJu.RewardConfigs.Count - 1)
            {
                var rewardData = huiZhangShuJu.RewardConfigs[i.JiaFaLao()];
                jiangLiUi.SetRewardInfo(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService()
                    .CheckCountryLevelReward(rewardData.Reward));
                // && binds tighter than ||. A Finish row marks each filled slot as got, a Now row
                // marks only slots up to getRewardXuHao, and a WeiLai row marks none.
                jiangLiUi.ShowGot(leiLiType == LeiLiType.Finish || leiLiType == LeiLiType.Now && i <= getRewardXuHao);
                jiangLiUi.SetIsBigReward(rewardData.isBigReward);
                jiangLiUi.SetActiveEx(true);
            }
            else
            {
                jiangLiUi.SetActiveEx(false);
            }
        }
    }
    enum LeiLiType
    {
        Finish,//已经使用过的历史
        WeiLai,//未来的将来
        Now,//正在进行时
    }
}
