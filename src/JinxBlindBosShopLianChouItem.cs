/*
 * Holds the references for one slot of the multi-open result list and exposes setters that show,
 * hide or fill them. It keeps no state beyond the serialized references and two fixed colours.
 */
using BrireRel;
using UnityEngine;

public class JinxBlindBosShopLianChouItem : ViewBase
{
    [SerializeField]
    private Transform EquipParent;

    [SerializeField]
    private Transform HairParent;

    [SerializeField]
    private Transform WaponParent;

    [SerializeField]
    private UISprite IconSprite;

    [SerializeField]
    private UISprite BigBg;

    [SerializeField]
    private GameObject NewTag;

    [SerializeField]
    private GameObject OpenTeXiao;

    [SerializeField]
    private UILabel RewardCount;

    [SerializeField]
    private GameObject SuperTexiao;

    [SerializeField]
    private GameObject PaPa;


    /// <summary>
    /// Tints for SetBgColor. NormalColor is for ordinary rewards; BigColor is for big ones, which
    /// also show SuperTexiao.
    /// </summary>
    private readonly Color32 NormalColor = new Color32(84, 80, 76, 164);
    private readonly Color32 BigColor = new Color32(202, 171, 91, 114);


    public void SetBgColor(bool isBig)
    {
        UIViewEx.SetColorEx(BigBg, isBig ? BigColor : NormalColor);
        UIViewEx.SetActiveEx(SuperTexiao, isBig);
    }

    public Transform GetEquipParent()
    {
        return EquipParent;
    }

    public Transform GetHairParent()
    {
        return HairParent;
    }

    public Transform GetWaponParent()
    {
        return WaponParent;
    }

    /// <summary>
    /// A null good hides the icon. Otherwise the sprite is set from the good and the width is 80
    /// for hair and 60 for anything else.
    /// </summary>
    public void SetIconSprite(GoodsInfo goodInfo, bool isHair = false)
    {
        if (goodInfo == null)
        {
            UIViewEx.SetActiveEx(IconSprite, false);
            return;
        }

        IconSprite.spriteName_UIAtlas(goodInfo);
        UIViewEx.SetActiveEx(IconSprite, true);
        IconSprite.width = isHair ? 80 : 60;
    }

    public void SetRewardCount(int count)
    {
        UIViewEx.SetTextEx(RewardCount, count);
    }

    /// <summary>
    /// 开箱显示特效
    /// </summary>
    /// <param name="show"></param>
    public void ShowOpenTeXiao(bool show)
    {
        UIViewEx.SetActiveEx(OpenTeXiao, show);
    }
    /// <summary>
    /// 显示新
    /// </summary>
    /// <param name="show"></param>
    public void ShowNewTag(bool show)
    {
        UIViewEx.SetActiveEx(NewTag, show);
    }

    public void ShowPaPa(bool show)
    {
        UIViewEx.SetActiveEx(PaPa, show);
    }
}
