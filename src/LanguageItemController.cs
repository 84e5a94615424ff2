/*
 * Renders one language entry in a selection list. IniteItem stores the entry, its selected flag
 * and a click callback. It then writes the entry's display name into both the selected and
 * unselected labels and shows only the background that matches the flag. Each label gets the font
 * held for the entry's language name, and Arabic text is reshaped first. ShowWarning hands the
 * stored flag and entry back to the callback, so IniteItem must run before it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguageItemController : MonoBehaviour
{
    /// <summary>
    /// Shown only while the entry is the chosen language; NotChoosedColor is always set to the
    /// opposite state.
    /// </summary>
    [SerializeField] private GameObject ChoosedColor;
    [SerializeField] private GameObject NotChoosedColor;
    [SerializeField] private UILabel LabChoosedBtn;
    [SerializeField] private UILabel LabNotChoosedBtn;
    private bool IsChoosed;
    private LanguageData ItemLanguageData;
    private Action<bool, LanguageData> ShowWarningCallBack;
    public void IniteItem(LanguageData TempData,bool _isChoosedLanguage,Action<bool, LanguageData> CilckEventCallBack)
    {
        IsChoosed = _isChoosedLanguage;
        ItemLanguageData = TempData;
        ShowWarningCallBack = CilckEventCallBack;
        // Both labels receive the same text, so whichever background is active shows the name.
        SetButtonLabel(TempData.ShowName,TempData.LanguageName);
        SetButtonBgColor(_isChoosedLanguage);
    }

    private void SetButtonBgColor(bool IsChoosed)
    {
        SetButtonShow(ChoosedColor, IsChoosed);
        SetButtonShow(NotChoosedColor, !IsChoosed);
    }

    /// <summary>
    /// An unassigned target is skipped, so a prefab may leave either background empty.
    /// </summary>
    private void SetButtonShow(GameObject target,bool NeedShow)
    {
        if (target!=null)
        {
            target.SetActive(NeedShow);
        }
    }

    private void SetButtonLabel(string ShowName, string LanguageName)
    {
        SetBtnLabName(LabChoosedBtn, ShowName, LanguageName);
        SetBtnLabName(LabNotChoosedBtn, ShowName, LanguageName);
    }

    private void SetBtnLabName(UILabel Target, string ShowName, string LanguageName) 
    {
        if (Target != null)
        {
            // Language names are matched exactly; any name not listed, such as a lowercase
            // "arabic", falls through to the English font.
            switch (LanguageName)
            {
                case "Arabic":
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalAR;
                    // ArabicFixer.Fix reshapes Arabic letters into their joined display forms; the
                    // other cases show ShowName unchanged.
                    Target.text = ArabicFixer.Fix(ShowName, false, false);
                    break;
                }
                case "Korean":
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalKR;
                    Target.text = ShowName;
                    break;
                }
                case "Japanese":
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalJP;
                    Target.text = ShowName;
                    break;
                }
                case "ChineseTraditional":
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalHK;
                    Target.text = ShowName;
                    break;
                }
                case "Chinese":
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalCN;
                    Target.text = ShowName;
                    break;
                }
                default:
                {
                    Target.trueTypeFont = ObjectHolder.Holder.commNormalEnglish;
                    Target.text = ShowName;
                    break;
                }
            }
        }
    }
    
    private void ShowWarning()
    {
        // The callback is invoked without a null check, so IniteItem must have been given a
        // non-null one.
        ShowWarningCallBack(IsChoosed, ItemLanguageData);
    }
}
