/*
 * View for one make-up shop item: it sets the icon and toggles the buy and got buttons opposite to
 * each other.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.Serialization;

public class MakeUpShopSaleItemUIView : HuoDongSaleItemUIView
{
    [SerializeField]
    private UISprite sprIcon;

    [SerializeField]
    private GameObject gobjBuyButton;
    [SerializeField]
    private GameObject gobjGotButton;

    public void SetIcon(string iconName)
    {
        sprIcon.SetSpriteNameEx(iconName);
    }

    public void SetButtonStatus(bool isGot)
    {
        gobjBuyButton.SetActiveEx(!isGot);
        gobjGotButton.SetActiveEx(isGot);
    }
}
