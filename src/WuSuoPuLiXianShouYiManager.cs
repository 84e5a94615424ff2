/*
 * Manages the LiXian reward window. Init and close forward to five role state views.
 * ShowLiXianShouYiWindow stores the two callbacks, fills the labels, and activates the window.
 * CloseWindow runs both callbacks, hides the window, and plays a sound. mIsShowing lets
 * CheckNeedCloseWindow close the window only while it is open.
 */
using System;
using BrireRel;
using UnityEngine;

public class WuSuoPuLiXianShouYiManager : MonoBehaviour
{
    [SerializeField] private UILabel labLiXianTotalTime;
    [SerializeField] private UILabel labGuaJiBiCount;
    [SerializeField] private WSPLeiJiWindowRoleState lettyRoleState;
    [SerializeField] private WSPLeiJiWindowRoleState kuLouRoleState;
    [SerializeField] private WSPLeiJiWindowRoleState jieTouRoleState;
    [SerializeField] private WSPLeiJiWindowRoleState lianRoleState;
    [SerializeField] private WSPLeiJiWindowRoleState workRoleState;

    private Action mOnCloseWindow;
    private Action mOnComfirmLiXianReward;
    private bool mIsShowing;

    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    private AudioService audioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public void InitLiXianShouYiWindow()
    {
        lettyRoleState.InitRoleState();
        kuLouRoleState.InitRoleState();
        jieTouRoleState.InitRoleState();
        lianRoleState.InitRoleState();
        workRoleState.InitRoleState();
    }

    public void OnCloseEvent()
    {
        lettyRoleState.OnCloseEvent();
        kuLouRoleState.OnCloseEvent();
        jieTouRoleState.OnCloseEvent();
        lianRoleState.OnCloseEvent();
        workRoleState.OnCloseEvent();
    }

    public void ShowLiXianShouYiWindow(int guaJiReward, long liXianShouYiTime, Action onComfirmLiXianReward, Action onCloseWindow)
    {
        mOnComfirmLiXianReward = onComfirmLiXianReward;
        mOnCloseWindow = onCloseWindow;

        // The reward count is shown as given, and the time is formatted from milliseconds.
        labGuaJiBiCount.SetTextEx(guaJiReward);
        labLiXianTotalTime.SetTextEx(GetLeiJiTimeGeShi(liXianShouYiTime));

        gameObject.SetActive(true);
        mIsShowing = true;

        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    /// Converts milliseconds to hours and minutes, or to minutes and seconds when under an hour.
    /// For example, 3,725,000 ms is 3725 s, giving 1 hour and 2 minutes, shown as "1h2m". 125,000
    /// ms gives "2m5s". Fractions of a second are dropped.
    /// </summary>
    private string GetLeiJiTimeGeShi(long leiJiHaoMiao)
    {
        int totalSecond = (int)(leiJiHaoMiao / 1000);
        var hour = totalSecond / 3600;
        var minute = (totalSecond % 3600) / 60;
        var second = (totalSecond % 3600) % 60;
        if (hour != 0)
        {
            return string.Format("{0}h{1}m", hour, minute);
        }
        else
        {
            return string.Format("{0}m{1}s", minute, second);
        }
    }

    public void CheckNeedCloseWindow()
    {
        if (mIsShowing)
        {
            CloseWindow();
        }
    }

    private void CloseWindow()
    {
        // The close callback runs before the reward confirmation, and both run before the window
        // is hidden. The stored callbacks are kept afterwards.
        mOnCloseWindow?.Invoke();
        mOnComfirmLiXianReward?.Invoke();
        gameObject.SetActive(false);
        mIsShowing = false;
        audioService.PlaytAudio("SFX_BINGO", 1f, false);
    }
}
