/*
 * Fills the detail panel for an avatar reward: it finds the avatar by the reward's sprite name,
 * sets a fixed localized title and type icon, then shows the avatar model taken from the object
 * pool.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

/// <summary>
/// 头像的详情：头像模型
/// </summary>
public class TouXiangGoodsInfoUIViewModel : GoodsInfoUIViewModel<ModelGoodsInfoUIView>
{
    private UserIcon data;

    public override async Task SetRewardInfo(JinxReward reward)
    {
        var userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(reward.rewardType, true);
        //如果Id相同直接返回，不再做处理
        if (userIcon.Equals(data))
        {
            return;
        }
        // Set before the await, so a repeat call for the same avatar while loading returns early.
        data = userIcon;
        mUIView.SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Chest_UseICON_RewardName"));
        mUIView.SetGoodsTypeIcon("a1-touXiang", AtlasTypes.Jinx_UI_Player0824);
        GameObject model = await ObjectPool.DefaultObjectPool.GetObjectFromPool(userIcon.PrePath);
        // Kept hidden while ShowModel places it, and shown only once it is in position.
        model.SetActive(false);
        mUIView.ShowModel(model, Vector3.zero, Vector3.zero, Vector3.one);
        model.SetActive(true);
    }
}
