/*
 * Generic controller for a goods view. SetRewardInfo uses the reward's type to look up a GoodsInfo
 * in the goods config service and passes it to SetGoodsInfoUI, which writes the localized name and
 * description into the view. Subclasses can override either step or the empty detail-click hook.
 * ShowView only forwards show or hide to the view.
 */
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;

/// <summary>
/// 道具项的 UI控制器
/// </summary>
public abstract class GoodsInfoUIViewModel<TView> : MonoBehaviour, IGoodsInfoUIViewModel where TView: GoodsInfoUIView
{
    [SerializeField] 
    protected TView mUIView;

    /// <summary>
    /// 根据传入的表示道具索引的id  从道具配置表里查找数据
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public virtual async Task SetRewardInfo(JinxReward reward)
    {
        SetGoodsInfoUI(GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType));
    }

    public void ShowView(bool show)
    {
        if (show)
        {
            mUIView.DoShow();
        }
        else
        {
            mUIView.DoHide();
        }
    }

    public virtual void OnClickDetailBtn()
    {
    }

    /// <summary>
    /// Both fields are language keys, and each is translated through GetLanguage before it is
    /// shown. mUIView must be assigned in the inspector.
    /// </summary>
    protected virtual void SetGoodsInfoUI(GoodsInfo goodsInfo)
    {
        mUIView.SetLabGoodsName(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(goodsInfo.localizedName));
        mUIView.SetLabGoodsDes(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(goodsInfo.GoodsDec));
    }
}
