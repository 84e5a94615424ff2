/*
 * View for the chest panel. It sets the single and multiple-open price labels and builds the
 * multiple-open button label from a localized format string. It also switches between the free
 * button and the price display, and shows or hides the quick tag.
 */
using UnityEngine;
using BrireRel;

public class YuRenChestUIView : ViewBase
{
    [SerializeField] private UILabel LabYuRenChestPrice;
    [SerializeField] private UILabel LabYuRen10ChestPrice;
    [SerializeField] private UILabel LabYuRen10BtnName;
    [SerializeField] private GameObject gobjFreeBtn;
    [SerializeField] private GameObject gobjChestJiaGe;
    [SerializeField] private GameObject gobjQuickTag;
    
    public void Set10BtnName(int openTimes)
    {
        // The localized BlindBox_OpenButton_Multiple text is used as a format string, and
        // openTimes fills its first placeholder.
        string LabTips = string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_OpenButton_Multiple"), openTimes);
        LabYuRen10BtnName.SetTextEx(LabTips);
    }
    
    public void SetOncePrice(int price)
    {
        LabYuRenChestPrice.SetTextEx(price);
    }
    public void Set10ChestPrice(int price)
    {
        LabYuRen10ChestPrice.SetTextEx(price);
    }
    
    /// <summary>
    /// The free button and the price display are always opposite, so exactly one of them is active.
    /// </summary>
    public void SetOnceBtnState(bool isFree)
    {
        gobjFreeBtn.SetActiveEx(isFree);
        gobjChestJiaGe.SetActiveEx(!isFree);
    }

    public void SetQuickState(bool isQuick)
    {
        gobjQuickTag.SetActiveEx(isQuick);
    }
}
