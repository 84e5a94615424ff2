/*
 * Offers a one-time ad-coin reward. ShowWindow displays the count and registers ClickGetButton
 * through AlneNorADManager. The click grants the reward only while a game statistic reads back as
 * a fixed value. CloseWindow runs when the reward display closes; it hides the window, invokes the
 * caller's callback and destroys the object.
 */
using System;
using UnityEngine;

public class NewbieAdCoinWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel labAdCoinCount;

    private Action onCloseWindow;

    private string mAdCoinCount = "";

    private GameStatisticsService gameStatistics { get => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }


    /// <summary>
    /// 显示窗口
    /// </summary>
    /// <param name="onCloseWindow"></param>
    public void ShowWindow(Action onCloseWindow)
    {
        this.onCloseWindow = onCloseWindow;
        int count = 30;
        // The label gets the plain count, while the reward later uses this stored form read back
        // with JieFaLaoZheng.
        mAdCoinCount = FaLaoHuHang.JiaFaLao(count);
        BrireRel.UIViewEx.SetTextEx(labAdCoinCount, string.Format("x{0}",count));

        AlneNorADManager.SetonClickAndBackBth(ClickGetButton);
    }

    /// <summary>
    /// 点击获得按钮
    /// </summary>
    private void ClickGetButton()
    {
        if (FaLaoHuHang.JieFaLaoZheng(gameStatistics.GetIsGotNewbieAdCoin()) == 350824)
        {
            gameStatistics.SetIsGotNewbieAdCoin();
            this.gameObject.SetActive(false);
            JinxReward rewardEveryCell = new JinxReward() { rewardType = "NotAdCoin", rewardCount = FaLaoHuHang.JieFaLaoZheng(mAdCoinCount) };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(rewardEveryCell, CloseWindow);
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseWindow()
    {
        this.gameObject.SetActive(false);
        onCloseWindow?.Invoke();
        Destroy(gameObject);
    }
}
