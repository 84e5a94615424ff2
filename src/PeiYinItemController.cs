/*
 * Displays one voice-over option. IniteItem stores the option and a click callback, sets both
 * labels to the text localized from the option's ShowNameKey, and shows only the background
 * matching the selected flag. ClickItem returns the stored option to the callback and skips the
 * call when none was given.
 */
using System;
using UnityEngine;
using BrireRel;

public class PeiYinItemController : MonoBehaviour
{
    [SerializeField] private GameObject ChoosedColor;
    [SerializeField] private UILabel LabChoosedBtn;
    [SerializeField] private GameObject NotChoosedColor;
    [SerializeField] private UILabel LabNotChoosedBtn;

    private Action<PeiYinData> ClickItemCallBack;
    private PeiYinData ItemPeiYinData;
    public void IniteItem(PeiYinData TempData, bool _isChoosedLanguage, Action<PeiYinData> CilckEventCallBack)
    {
        ItemPeiYinData = TempData;
        this.ClickItemCallBack = CilckEventCallBack;
        SetButtonLabel(TempData.ShowNameKey);
        SetButtonBgColor(_isChoosedLanguage);
    }

    private void SetButtonBgColor(bool IsChoosed)
    {
        SetButtonShow(ChoosedColor, IsChoosed);
        SetButtonShow(NotChoosedColor, !IsChoosed);
    }

    private void SetButtonShow(GameObject target, bool NeedShow)
    {
        if (target != null)
        {
            target.SetActive(NeedShow);
        }
    }

    private void SetButtonLabel(string ShowName)
    {
        SetBtnLabName(LabChoosedBtn, ShowName);
        SetBtnLabName(LabNotChoosedBtn, ShowName);
    }
    
    /// <summary>
    /// Unlike SetButtonShow, this does not skip a missing label, so both label fields must be
    /// assigned.
    /// </summary>
    private void SetBtnLabName(UILabel Target, string ShowName) 
    {
        Target.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(ShowName));
    }
    
    private void ClickItem()
    {
        ClickItemCallBack?.Invoke(ItemPeiYinData);
    }
}
