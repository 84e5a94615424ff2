/*
 * Builds and drives the language picker. Inite stores a warning callback, fills the list with one
 * LanguageItemController per language from the data service, then activates the list. Items come
 * from the parent's existing children and are topped up with "UI/Language" instances when there
 * are fewer children than languages; the cached list is reused on later calls. Clicking the
 * current language only shows a popup. Clicking another remembers its name and passes a localized
 * warning, plus ChangeLanguage, to the callback, which saves the choice and reloads the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageListController : MonoBehaviour
{
    [SerializeField] private GameObject LanguageListParent;
    /// <summary>
    /// Slot n sits at y = 12 - 58.9 * n, so slot 2 is at -105.8.
    /// </summary>
    private float FirstRowY = 12;
    private float EveryRowHigh = 58.9f;
    private List<LanguageItemController> itemList;
    /// <summary>
    /// Name of the last non-current language clicked; ChangeLanguage acts only once this is set.
    /// </summary>
    private string Language;
    private Action<string, string, Action, string> ShowWarningCallBack;

    public void Inite(Action<string, string, Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        LanguageListParent.SetActive(true);
    }

    private void ClickItemCallBack(bool isChoose,LanguageData TempLanguageData)
    {
        if (isChoose)
        {
            string ErrorInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ErrorInfo);
        }
        else
        {
            Language = TempLanguageData.LanguageName;
            if (ShowWarningCallBack !=null)
            {
                // Arabic names are reshaped before being embedded; the tip is looked up with the
                // clicked language's name passed along.
                string fixStr = TempLanguageData.LanguageName == "Arabic" ? ArabicSupport.ArabicFixer.Fix(TempLanguageData.ShowName, false, false) : TempLanguageData.ShowName;
                string temp = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                    "Setting_WRNING_ChangeLanguage_Tips",
                    Language);
                // [58BAFF] is NGUI colour markup that tints the bracketed name; ChangeLanguage is
                // handed over as the confirm action.
                ShowWarningCallBack(temp, $"[58BAFF][ {fixStr} ]", ChangeLanguage, TempLanguageData.LanguageName);
            }
        }
    }
    
    private void CreateButton()
    {
        List<LanguageData> LanguageList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguageDataList();
        // Children are collected only on the first call; afterwards the cached items are reused as
        // they are.
        if (itemList == null)
        {
            itemList = new List<LanguageItemController>();
            for (int Number = 0; Number < LanguageListParent.transform.childCount; Number++)
            {
                itemList.Add(LanguageListParent.transform.GetChild(Number).GetComponent<LanguageItemController>());
            }
            if (itemList.Count < LanguageList.Count)
            {
                int needNumber = LanguageList.Count - itemList.Count;
                // RefreshButtons runs inside the completion callback, after the new instances have
                // been appended to itemList.
                LanguageListParent.transform.AddChildEx<LanguageItemController>("UI/Language", needNumber, (objs) =>
                    {
                        itemList.AddRange(objs);
                        RefreshButtons(LanguageList);
                    }
                );
            }
            else
            {
                RefreshButtons(LanguageList);
            }
        }
        else
        {
            RefreshButtons(LanguageList);
        }
    }
    
    /// <summary>
    /// Puts the current language in slot 0; entries before it shift down one slot and entries after
    /// it keep their index. Example: with [English, Chinese, Arabic] and Chinese current, English
    /// goes to slot 1, Chinese to 0 and Arabic stays at 2.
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
    
    private void SetButtonInformation(LanguageData TempLanguageData, int Number, bool isChoose)
    {
        LanguageItemController TempItem = itemList[Number];
        TempItem.transform.localPosition = new Vector3(0, FirstRowY - EveryRowHigh * Number, 0);
        TempItem.name = TempLanguageData.LanguageName;
        TempItem.gameObject.SetActive(true);
        TempItem.IniteItem(TempLanguageData, isChoose, ClickItemCallBack);
    }
    
    private void ChangeLanguage()
    {
        // Language stays null until a non-current item is clicked, so an earlier confirm does
        // nothing.
        if (Language != null)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPlayerLanguage(Language);
            MgrLoadScene.instance.GoLoadScene(null);
        }
    }
}
