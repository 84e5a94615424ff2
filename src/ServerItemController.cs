/*
 * Drives one server-line entry: IniteBtn stores the line's internal and display names, whether it
 * is current, and a warning callback, then shows the matching button and label. SetServer shows a
 * tip for the current line; for any other line it hands a localized warning, the display name and
 * SetSvLineCallBack to the stored callback, which saves the internal name and reloads the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ServerItemController : MonoBehaviour
{
    [SerializeField] private UILabel LabNotCurSvBtn;
    [SerializeField] private UILabel LabPinkValue;
    [SerializeField] private UILabel LabCurSvBtn;
    [SerializeField] private GameObject GobjCurBth;
    [SerializeField] private GameObject GobjNotCurBth;
    private string ServerName;
    private String SvBtnName;
    private bool IsSelected;
    /// <summary>
    /// Null until IniteBtn runs, so the else branch of SetServer depends on IniteBtn being called
    /// first.
    /// </summary>
    private Action<string, string, Action, string> ShowWarningCallBack;

    public void IniteBtn(string SvName, string SvBthShowName,bool _isCurrent, Action<string, string, Action, string> CallBack)
    {
        ShowWarningCallBack = CallBack;
        SvBtnName = SvBthShowName;
        ServerName = SvName;
        IsSelected = _isCurrent;
        SetLabSvBtn(SvBthShowName, _isCurrent);
        SetNeedShowBth(_isCurrent);
        // Hidden here; SetLabPinkValue changes the text but never shows it.
        LabPinkValue.gameObject.SetActive(false);
    }

    private void SetNeedShowBth(bool _isCurrent)
    {
        // Exactly one of the two button objects stays active.
        GobjCurBth.SetActive(_isCurrent);
        GobjNotCurBth.SetActive(!_isCurrent);
    }
    
    private void SetServer()
    {
        if (IsSelected)
        {
            string ErrorInfo = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "JinxCommonPopup_PopupTips_SelectedServeLine");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(ErrorInfo);
        }
        else
        {
            string temp = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "NewSettingWindowWarning_ChangeServeLine");
            ShowWarningCallBack(temp, SvBtnName,SetSvLineCallBack,GameLanguageIP.sysLanguage);
        }
    }
    
    private void SetSvLineCallBack()
    {
        // Saves the internal ServerName, not the display name.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetServerName(ServerName);
        MgrLoadScene.instance.GoLoadScene(null);
    }

    public void SetLabSvBtn(string SvName,bool _isCurrent)
    {
        // Only the label for the given state is written, and a missing label reference is skipped.
        if (_isCurrent)
        {
            if (LabCurSvBtn != null)
            {
                LabCurSvBtn.text = SvName;
            }
        }
        else
        {
            if (LabNotCurSvBtn != null)
            {
                LabNotCurSvBtn.text = SvName;
            }
        }
        
    }

    public void SetLabPinkValue(string Value)
    {
        if (LabPinkValue != null)
        {
            LabPinkValue.text = Value;
        }
    }
}
