/*
 * Fills the goods detail view for makeup and skin rewards. After the base class handles the
 * reward, it picks a type icon from one atlas, based on the reward type's prefix and, for makeup,
 * on the part the detail data names.
 */
using System.Threading.Tasks;

/// <summary>
/// 皮肤、妆容的详情：名称、描述、图标，类型图标按妆容部位
/// </summary>
public class MakeUpGoodsInfoUIViewModel : NormalGoodsInfoUIViewModel
{
    public override async Task SetRewardInfo(JinxReward reward)
    {
        // Awaited first, so the type icon below is set only after the base has finished with the
        // reward.
        await base.SetRewardInfo(reward);
        if (reward.rewardType.StartsWith("FD"))
        {
            var data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(reward.rewardType);
            // Detail types other than eye shadow, eyeball and mouth set no type icon here.
            switch (data.DetailType)
            {
                case LuFeiDetailType.EyeShadow:
                    mUIView.SetGoodsTypeIcon("a1-yanying", AtlasTypes.Jinx_UI_Player0824);
                    break;
                case LuFeiDetailType.EyeBall:
                    mUIView.SetGoodsTypeIcon("a1-eyesBall", AtlasTypes.Jinx_UI_Player0824);
                    break;
                case LuFeiDetailType.Mouth:
                    mUIView.SetGoodsTypeIcon("a1-mouth", AtlasTypes.Jinx_UI_Player0824);
                    break;
            }
        }
        else if (reward.rewardType.StartsWith("k"))
        {
            mUIView.SetGoodsTypeIcon("a1-Skin", AtlasTypes.Jinx_UI_Player0824);
        }
    }
}
