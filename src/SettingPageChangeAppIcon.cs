/*
 * Lets the user pick an app icon from the buttons under btnParent and switches the launch type
 * through ChangeLaunchTool. InitAppIconManager must run first: it stores the warning callback,
 * wires each child button's click to OnClickBtn, and marks the button whose IconType string
 * matches the current launch type. On a click, OnClickBtn rejects the type already in use and
 * otherwise shows the warning. Only on confirmation does it request the change, and the chosen
 * mark moves only when the result code is 0.
 */
using BrireRel;
using System;
using UnityEngine;

public class SettingPageChangeAppIcon : MonoBehaviour
{
    [SerializeField] private Transform btnParent;

    private SettingPageChangeAppIconBtn curChooseBtn;

    /// <summary>
    /// This is read fresh on every access rather than cached, so each comparison uses the launch
    /// type as it stands now.
    /// </summary>
    private string curChooseType
    {
        get
        {
            return ChangeLaunchTool.GetCurLaunchType().Call<string>("toString");
        }
    }

    /// <summary>
    /// This is null until InitAppIconManager sets it, and a null value makes a click do nothing
    /// past the same-type check.
    /// </summary>
    private Action<string, string, Action, string> mShowWarnningTips;

    public void InitAppIconManager(Action<string, string, Action, string> showWarnningTips)
    {
        mShowWarnningTips = showWarnningTips;

        for (int i = 0; i < btnParent.childCount; i++)
        {
            SettingPageChangeAppIconBtn btn = btnParent.GetChild(i).GetComponent<SettingPageChangeAppIconBtn>();
            btn.InitBtn(OnClickBtn);

            if (btn.IconType.ToString() == curChooseType)
            {
                curChooseBtn = btn;
                btn.SetOnChoose(true);
            }
            else
            {
                btn.SetOnChoose(false);
            }
        }
    }

    private void OnClickBtn(SettingPageChangeAppIconBtn btn)
    {
        if (curChooseType == btn.IconType.ToString())
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChangeAppIcon_failed_error");
            return;
        }

        string text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ChangeAppIcon_warnning_tips1");
        string secText = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ChangeAppIcon_warnning_tips2");

        // The change runs only if the tips UI invokes the confirm delegate.
        mShowWarnningTips?.Invoke(text, secText, delegate
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
            ChangeLaunchTool.ChangeLaunch(btn.IconType.ToString(), (errCode, errMsg) =>
            {
                if (errCode == 0)
                {
                    // This is still null when no button matched at init.
                    if (curChooseBtn != null)
                    {
                        curChooseBtn.SetOnChoose(false);
                    }

                    curChooseBtn = btn;
                    curChooseBtn.SetOnChoose(true);
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChangeAppIcon_success");
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                    // Code -1 shows the failed popup, -2 the system-error popup, and any other
                    // nonzero code the unknown-error popup.
                    if (errCode == -1)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChangeAppIcon_failed_error");
                    }
                    else if (errCode == -2)
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChangeAppIcon_sys_error");
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("ChangeAppIcon_unknow_error");
                    }
                }
            });
        }, GameLanguageIP.sysLanguage);
    }
}
