/*
 * Icon view for a sale entry with an icon sprite, a buff label and a special-sale reward block.
 * Toggling the reward block also moves the intro panel.
 */
using UnityEngine;
using BrireRel;

public class LiBaoBannerUIView_Icon : ViewBase
{
    [SerializeField] UISprite sprIcon;
    [SerializeField] GameObject gobjBuff;
    [SerializeField] UILabel labBuff;
    [SerializeField] Transform gobjIntro;
    [SerializeField] GameObject gobjSpecialSaleReward;
    [SerializeField] GameObject gobjSpecialSaleRewardTitle;
    public void SetIcon(string userIcon)
    {
        sprIcon.SetSpriteNameEx(userIcon);
    }
    public void ShowGobjBuff(bool show)
    {
        gobjBuff.SetActiveEx(show);
    }
    public void SetLabBuff(string value)
    {
        labBuff.SetTextEx(value);
    }
    public void ShowGobjSpecialSaleReward(bool show)
    {
        gobjSpecialSaleReward.SetActiveEx(show);
        gobjSpecialSaleRewardTitle.SetActiveEx(show);
        // The intro sits at y = 64 when the reward block is shown and at y = -36 when it is
        // hidden, a 100-unit shift.
        if(show)
        {
            gobjIntro.localPosition = new Vector3(0, 64, 0);            
        }
        else
        {
            gobjIntro.localPosition = new Vector3(0, -36, 0);
        }
    }
}
