/*
 * Runs one persistent watcher object that checks every 61 frames. Each check reads the server time
 * and either loads the FangChenMiManager window and pauses the player, or shows the ChongZhi tips
 * on first entry. It does nothing while FangChenMiManager.Instance is missing or that window is
 * already shown.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class FangChenMiJiShi : MonoBehaviour
{
    private const int MIN_HOUR = 20;
    private const int MAX_HOUR = 20;
    private const int CheckJianGe = 60;
    /// <summary>
    /// Starts at the limit so the first Update checks at once. After that the counter climbs from 0
    /// to 60 before the next check.
    /// </summary>
    private int CurJianGe = CheckJianGe;
    private static FangChenMiJiShi _instance;

    public static void StartJiShi()
    {
        if (_instance != null)
        {
            return;
        }

        GameObject go = new GameObject("FangChenMiJiShi");

        DontDestroyOnLoad(go);
        _instance = go.AddMissingComponent<FangChenMiJiShi>();
    }

    private void OnDestroy()
    {
        // Clearing the instance lets a later StartJiShi create a new watcher.
        _instance = null;
    }

    private void Update()
    {
        if (CurJianGe < CheckJianGe)
        {
            CurJianGe++;
            return;
        }

        CurJianGe = 0;
        if (FangChenMiManager.Instance == null)
        {
            return;
        }

        if (FangChenMiManager.Instance.IsOnShowingWindow)
        {
            return;
        }

        DateTime currentTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        // With both limits at 20, every hour except 20 loads the window.
        if (currentTime.Hour < MIN_HOUR || currentTime.Hour > MAX_HOUR)
        {
            FangChenMiManager.Instance.LoadFangChenMiWindow();
            if (Player.sharedPlayer() != null)
            {
                DOTween.KillAll(false);

                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAllBGM();
                Player.sharedPlayer().isControl = false;
                Player.sharedPlayer().PauseGame();
            }
        }else
        {
            if (JinXHomeUiController.IsFirstTimeEnterGame)
            {
                FangChenMiManager.Instance.LoadChongZhiTips();
                JinXHomeUiController.IsFirstTimeEnterGame = false;
            }
        }
    }
}
