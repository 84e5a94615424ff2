/*
 * Drives the pause-time settings window. Sub-windows open by hiding this view and receiving a
 * callback that shows it again. Control-hand and joystick state reach the view through binder
 * events registered in IniteSettingWindows and removed in OnDestroy. Closing hides the view, then
 * hands control to the caller's close callback.
 */
using BrireRel;
using UnityEngine;
using System;
using DG.Tweening;

[RequireComponent(typeof(RebirthPauseSettingView))]
public class RebirthPauseSettingViewModel : ViewModeBase<RebirthPauseSettingView>
{
    private Action _CloseCallBack;
    private Action _ShowShouGan;
    private GameStatisticsService CurGameStaticService => JinxServiceFactory
        .SharedJinxServiceFactory()
        .GetGameStatisticsService();

    GAMEPLAYMODE CurGamePlayMode => CurGameStaticService.GetStartGameMode();

    JinxUserInfoService userInfoService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    GameDataLocal CurgameDataLocal => JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal();
    GameBattleManager CurGameBattleManager => GameBattleManager.instance;
    public void IniteSettingWindows(Action CloseCallBack,Action ShowShouGan)
    {
        _CloseCallBack = CloseCallBack;
        _ShowShouGan = ShowShouGan;
        // Each registration here is undone in OnDestroy, so the binder stops calling into this
        // view model once it is destroyed.
        SettingDataBinder.RegisterLeftXiGuanControlEvent(GameControlXiGuanDataBindEvent);
        SettingDataBinder.RegisterJoystickOpenStateEvent(JoystickOpenStateEvent);
    }
    private void OnDestroy()
    {
        SettingDataBinder.UnregisterLeftXiGuanControlEvent(GameControlXiGuanDataBindEvent);
        SettingDataBinder.UnregisterJoystickOpenStateEvent(JoystickOpenStateEvent);
    }

    void SetBackBtnToCloswWindow()
    {
        // Runs whenever this window reappears, so the back button closes this window again.
        AlneNorADManager.SetonClickAndBackBth(ClosePage);
    }

    void ShowShouGan()
    {
        _ShowShouGan?.Invoke();
    }

    void ClickZhunXinBtn()
    {
        // The sub-window's close callback shows this view again and restores the back button. This
        // view hides right after the sub-window is asked to open.
        CurGameBattleManager.ShowShiZiZhunXinSetting(
        () =>
        {
            mUIView.DoShow();
            SetBackBtnToCloswWindow();
        }
        );
        mUIView.DoHide();
    }

    void ClickYinPinBtn()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowYinPinSetting(
            () =>
            {
                mUIView.DoShow();
                SetBackBtnToCloswWindow();
            }
        );
        mUIView.DoHide();
    }

    /// <summary>
    /// Hides first, then lets the caller continue.
    /// </summary>
    public void ClosePage()
    {
        mUIView.DoHide();
        _CloseCallBack?.Invoke();
    }

    void ClickShiPei()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowShiPeiSettingWindow(() =>
        {
            mUIView.DoShow();
            SetBackBtnToCloswWindow();
        });
        mUIView.DoHide();
    }

    bool isGameControlLeft => CurGameStaticService.GetGameControlXiGuan();
    void ClickChangeGameControlXiGuan()
    {
        // Only flips the stored preference; nothing in this method touches the view.
        CurGameStaticService.SetGameControlXiGuan(!CurGameStaticService.GetGameControlXiGuan());
    }

    void ClickChangeJoystickState()
    {
        // Toggles the stored joystick flag; the view is not updated here.
        JinxServiceFactory
                                .SharedJinxServiceFactory()
                                .GetGameDataLocal()
                                .SwitchIsOpenGameController();
    }
    void OpenBgmBindEvent(bool isOpen)
    {
        mUIView.SetYinYueState(isOpen);
    }
    void OpenSoundBindEvent(bool isOpen)
    {
        mUIView.SetYinXiaoState(isOpen);
    }
    void OpenYuYinBindEvent(bool isOpen)
    {
        mUIView.SetPeiYinState(isOpen);
    }

    void GameControlXiGuanDataBindEvent(bool isLeft)
    {
        mUIView.SetZuoYouShouState(isLeft);
    }

    void JoystickOpenStateEvent(bool isLeft)
    {
        mUIView.SetJoystickOpenState(isLeft);
    }

}
