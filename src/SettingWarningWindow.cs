/*
 * Shows a two-line warning dialog in the requested language's font and reports how it closed.
 * Confirm and close both go through RealCloseWindow, which calls the close callback and clears the
 * labels. Only the confirm path runs the confirm callback.
 */
using System;
using BrireRel;
using UnityEngine;

public class SettingWarningWindow : MonoBehaviour {
    [SerializeField] private UILabel LabWarningTips1;

    [SerializeField] private UILabel LabWarningTips2;

    private Action ConfirmWarningCallBack;

    private Action OnCloseWarningWindow;
    
    /// <summary>
    /// closeWarningWindow must not be null, because RealCloseWindow calls it without a check. An
    /// empty language falls back to the system language, and the back and close action is
    /// registered before the window appears.
    /// </summary>
    public void ShowWarningWindow(string WarningTips1, string WarningTips2, Action CallBack, Action closeWarningWindow, string Languege = "") {
        QiXunADManager.SetonClickAndBackBth(ClickCloseBtn);
        if (string.IsNullOrEmpty(Languege)) {
            Languege = GameLanguageIP.sysLanguage;
        }
        OnCloseWarningWindow = closeWarningWindow;
        ConfirmWarningCallBack = CallBack;
        LabWarningTips1.SetTextEx(WarningTips1);
        LabWarningTips2.SetTextEx(WarningTips2);
        SetLabFont(LabWarningTips1, Languege);
        SetLabFont(LabWarningTips2, Languege);
        gameObject.SetActiveEx(true);
    }

    /// <summary>
    /// Drops the confirm callback first, so closing never runs it.
    /// </summary>
    private void ClickCloseBtn() {
        ConfirmWarningCallBack = null;
        RealCloseWindow();
    }

    /// <summary>
    /// The window closes before the callback runs. The callback is cleared afterward, so a repeated
    /// confirm cannot run it twice.
    /// </summary>
    private void ConfirmWarningWindow() {
        RealCloseWindow();
        if (ConfirmWarningCallBack != null) {
            ConfirmWarningCallBack();
            ConfirmWarningCallBack = null;
        }
    }

    private void RealCloseWindow()
    {
        OnCloseWarningWindow();
        LabWarningTips1.SetTextEx("");
        LabWarningTips2.SetTextEx("");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the exact value "Arabic" selects the Arabic font; every other value gets the English
    /// font, and a null label is ignored.
    /// </summary>
    public void SetLabFont(UILabel Target, string LanguageName) {
        if (Target != null) {
            if (LanguageName == "Arabic") {
                Target.trueTypeFont = ObjectHolder.Holder.commNormalAR;
            } else {
                Target.trueTypeFont = ObjectHolder.Holder.commNormalEnglish;
            }
        }
    }
}
