/*
 * Voice-over picker built like the language list. Inite stores a warning callback, lays out one
 * PeiYinItemController per option offered by the audio config, and activates the list. The saved
 * voice type is read fresh from local game data on each comparison, and the matching option is
 * drawn at the top. Choosing it again shows a popup. Choosing another records its type and passes
 * a confirmation text, the highlighted option name and ChangePeiYin to the callback; ChangePeiYin
 * saves the type, resets audio state and reloads the scene.
 */
using System;
using UnityEngine;

public class PeiYinListChoose: MonoBehaviour
{
    [SerializeField] private GameObject LanguageListParent;
    /// <summary>
    /// Type picked in the last warning; ChangePeiYin saves whatever this holds.
    /// </summary>
    private PeiYinType PeiYinType;
    private float FirstRowY = 12;
    private float EveryRowHigh = 58.9f;
    private Action<string, string, Action> ShowWarningCallBack;
    /// <summary>
    /// Re-read on every access, so a type saved elsewhere is seen by the next comparison.
    /// </summary>
    private PeiYinType CurLocPeiYinType => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetPeiYinType();
    public void Inite(Action<string, string, Action> CallBack)
    {
        ShowWarningCallBack = CallBack;
        CreateButton();
        LanguageListParent.SetActive(true);
    }
    
    private void ClickItemCallBack(PeiYinData TempPeiYinData)
    {
        if (TempPeiYinData.CurPeiYinType == CurLocPeiYinType)
        {
            string ErrorInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "JinxCommonPopup_ChangeLanguage_Confirm_Tip");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ErrorInfo);
        }
        else
        {
            ShowLanguageWarnning(TempPeiYinData);
        }
    }
    private void CreateButton()
    {
        var PeiYinDataList = JinxServiceFactory.SharedJinxServiceFactory().GetCurAudioConfig()
                .CurCanChoosePeiYinList();
        if (LanguageListParent.transform.childCount < PeiYinDataList.Count)
        {
            int number = PeiYinDataList.Count - LanguageListParent.transform.childCount;
            // RefreshButtons runs inside the completion callback, after the extra "UI/PeiYinItem"
            // children are added.
            LanguageListParent.transform.AddChildEx("UI/PeiYinItem", number,(objs)=>
                {
                    RefreshButtons(PeiYinDataList);    
                }
            );
        }
        else
        {
            RefreshButtons(PeiYinDataList);
        }
    }
    
    /// <summary>
    /// The option matching the saved type goes to slot 0; earlier options shift down one slot and
    /// later ones keep theirs. Example with 3 options and the saved type at index 1: index 0 goes
    /// to slot 1 (y = -46.9), index 1 to slot 0 (y = 12), and index 2 to slot 2 (y = -105.8).
    /// </summary>
    private void RefreshButtons(System.Collections.Generic.List<PeiYinData> PeiYinDataList)
    {
        bool changeFlag = true;
        for (int Number = 0; Number < PeiYinDataList.Count; Number++)
        {
            bool isChoose = PeiYinDataList[Number].CurPeiYinType == CurLocPeiYinType;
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
            SetButtonInformation(PeiYinDataList[Number],TempNumber, isChoose);
        }
    }
    
    private void SetButtonInformation(PeiYinData TempPeiYinDataData, int Nomber, bool _isChoosed)
    {
        GameObject TempItem = LanguageListParent.transform.GetChild(Nomber).gameObject;
        TempItem.transform.localPosition = new Vector3(0, FirstRowY - EveryRowHigh * Nomber, 0);
        // Named by the localization key, not by the localized text.
        TempItem.name = TempPeiYinDataData.ShowNameKey;
        TempItem.SetActive(true);
        TempItem.GetComponent<PeiYinItemController>().IniteItem(TempPeiYinDataData, _isChoosed,ClickItemCallBack);
    }

    private void ShowLanguageWarnning(PeiYinData TempPeiYinData)
    {
        PeiYinType = TempPeiYinData.CurPeiYinType;
        if (ShowWarningCallBack != null)
        {
            string TempLanguageName = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage(TempPeiYinData.ShowNameKey);
            string temp = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "SwitchVoiceDoubleCheck");
            // This callback takes three arguments and carries no language name, unlike the
            // language lists.
            ShowWarningCallBack(temp, $"[58BAFF][ {TempLanguageName} ]", ChangePeiYin);
        }
    }
    
    /// <summary>
    /// Runs only as the confirm action; PeiYinType holds the value set by the last
    /// ShowLanguageWarnning.
    /// </summary>
    private void ChangePeiYin()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetPeiYinType(PeiYinType);
        JinxServiceFactory.SharedJinxServiceFactory().GetCurAudioConfig().RestCurPeiYinTypeDic();
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().ReloadAudioSource();
        MgrLoadScene.instance.GoLoadScene(null);
    }
}
