/*
 * Base for components that show one reward item. Subclasses implement SetRewardInfo for their
 * reward type and fill the name label and type icon through the protected helpers, while ShowView
 * toggles the whole view object.
 */
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;

public abstract class GoodsInfoBase<IReward> : MonoBehaviour where IReward : IRewardConfig
{
    [SerializeField] protected GameObject GobjView;
    [SerializeField] UILabel labGoodsName;
    [SerializeField] UISprite sprTypeIcon;
    public abstract Task SetRewardInfo(IReward reward);

    public void ShowView(bool show)
    {
        GobjView.SetActive(show);
    }


    protected void SetLabGoodsName(string goodsName)
    {
        labGoodsName.SetTextEx(goodsName);
    }

    protected void SetGoodsTypeIcon(string spriteName, AtlasTypes atlasTypes)
    {
        sprTypeIcon.spriteName_UIAtlas(spriteName, atlasTypes); 
    }

    protected void SetGoodsTypeIconColor(Color32 color)
    {
        sprTypeIcon.SetColorEx(color);
    }
}
