/*
 * Abstract base for language pickers whose confirm step is supplied by subclasses through
 * LocalizationDo. Inite stores a warning callback, builds the buttons and activates the list.
 * Buttons are the parent's children, with "UI/Language" instances added when there are fewer
 * children than languages. Each child's LanguageItemController is fetched again on every refresh
 * rather than cached. Clicking the current language shows a popup; any other language passes a
 * localized warning, the highlighted name and LocalizationDo to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class LocalizationListChoose : MonoBehaviour
{
    [SerializeField] private GameObject ListParent;
    private float FirstRowY = 12;
    private float EveryRowHigh = 58.9f;
    private string Language;
    private Action<string, string, Action, string> ShowWarningCallBack;
    /// <summary>
    /// Passed to the warning callback as its confirm action.
    /// </summary>
    protected abstract void LocalizationDo();

    public void Inite(Action<string, string, Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        ListParent.SetActive(true);
    }

    private void ClickItemCallBack(bool isChoose, LanguageData TempLanguageData)
    {
        if (isChoose)
        {
            string ErrorInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ErrorInfo);
        }
        else
        {
            ShowLanguageWarnning(TempLanguageData);
        }
    }
    private void CreateButton()
    {
        List<LanguageData> LanguageList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguageDataList();
        // Children are counted on every call, so repeated Inite calls only add what is still
        // missing.
        if (ListParent.transform.childCount < LanguageList.Count)
        {
            int number = LanguageList.Count - ListParent.transform.childCount;
            ListParent.transform.AddChildEx("UI/Language", number,(objs)=>
                {
                    RefreshButtons(LanguageList);
                }
            );
        }
        else
        {
            RefreshButtons(LanguageList);
        }
    }
    
    /// <summary>
    /// Same ordering as the plain list: the current language takes slot 0, earlier entries move
    /// down one slot and later ones keep their index. For example, with Arabic current at index 3,
    /// indices 0 to 2 go to slots 1 to 3.
    /// </summary>
    private void RefreshButtons(List<LanguageData> LanguageList)
    {
        bool changeFlag = true;
        for (int Number = 0; Number < LanguageList.Count; Number++)
        {
            bool isChoose = LanguageList[Number].LanguageName == GameLanguageIP.sysLanguage;
            int TempNumber;
            if (changeFlag)
            {
                TempNumber = isChoose ? 0 : Number + 1;
            }
            else
            {
                TempNumber = Number;
            }

            if (TempNumber == 0)
            {
                changeFlag = false;
            }

            SetButtonInformation(LanguageList[Number], TempNumber, isChoose);
        }
    }
    
    private void SetButtonInformation(LanguageData TempLanguageData, int Nomber, bool _isChoosed)
    {
        // The child at this slot index must carry a LanguageItemController.
        GameObject TempItem = ListParent.transform.GetChild(Nomber).gameObject;
        TempItem.transform.localPosition = new Vector3(0, FirstRowY - EveryRowHigh * Nomber, 0);
        TempItem.name = TempLanguageData.LanguageName;
        TempItem.SetActive(true);
        TempItem.GetComponent<LanguageItemController>().IniteItem(TempLanguageData, _isChoosed, ClickItemCallBack);
    }

    private void ShowLanguageWarnning(LanguageData TempLanguageData)
    {
        // Stored before the callback check, so it is set even when no callback was given.
        Language = TempLanguageData.LanguageName;
        if (ShowWarningCallBack != null)
        {
            string fixStr = TempLanguageData.LanguageName == "Arabic" ? ArabicSupport.ArabicFixer.Fix(TempLanguageData.ShowName, false, false) : TempLanguageData.ShowName;
            string temp = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "Setting_WRNING_ChangeLanguage_Tips",
                Language);
            ShowWarningCallBack(temp,$"[58BAFF][ {fixStr} ]", LocalizationDo, TempLanguageData.LanguageName);
        }
    }
}
