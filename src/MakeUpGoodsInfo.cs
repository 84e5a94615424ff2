/*
 * Fills a sprite-based reward slot with the localized name and icon from the goods config, then
 * chooses a type badge from the prefix of the reward type.
 */
using BrireRel;
using UnityEngine;

public class MakeUpGoodsInfo<IReward> : SpriteGoodsInfoBase<IReward> where IReward : IRewardConfig
{
    public override async System.Threading.Tasks.Task SetRewardInfo(IReward reward)
    {
        var goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType);
        //商品名
        SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(goodsInfo.localizedName));
        //商品图
        SetSprRewardIcon(goodsInfo.spriteName, goodsInfo.AtlasType);
        // A reward type that starts with neither prefix gets no SetGoodsTypeIcon call in this
        // method.
        if (reward.rewardType.StartsWith("FD"))
        {
            var data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(reward.rewardType);
            // Any detail type other than the three listed falls through without setting a type
            // icon.
            switch (data.DetailType)
            {
                case LuFeiDetailType.EyeShadow:
                    SetGoodsTypeIcon("a1-yanying", AtlasTypes.Jinx_UI_Player0824);
                    break;
                case LuFeiDetailType.EyeBall:
                    SetGoodsTypeIcon("a1-eyesBall", AtlasTypes.Jinx_UI_Player0824);
                    break;
                case LuFeiDetailType.Mouth:
                    SetGoodsTypeIcon("a1-mouth", AtlasTypes.Jinx_UI_Player0824);
                    break;
            }
        }
        else if (reward.rewardType.StartsWith("k"))
        {
            SetGoodsTypeIcon("a1-Skin", AtlasTypes.Jinx_UI_Player0824);
        }
    }
}
