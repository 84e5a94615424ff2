/*
 * Resets the game after long pauses. Both the OS pause callback and the shared GameisPause event
 * feed PauseAction. On pause it stores the time; on resume it compares the elapsed time with a
 * limit that depends on the active scene.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePauseChecker : MonoBehaviour
{
    private void Awake()
    {
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, (isPause) => { PauseAction(isPause); });
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        PauseAction(pauseStatus);
    }

    /// <summary>
    /// This starts at construction time, so a resume with no earlier pause measures from when the
    /// component was created.
    /// </summary>
    private System.DateTime lastPauseDateTime = System.DateTime.Now;
    void PauseAction(bool pauseStatus)
    {
        if (pauseStatus)
        {
            lastPauseDateTime = System.DateTime.Now;
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "SC_Game")
            {
                // In the game scene, a pause of 24 hours or more only sets which home popup to use
                // later; the scene does not change here.
                if (lastPauseDateTime.AddHours(24).Ticks <= System.DateTime.Now.Ticks)
                {
                    ResultNewPageManager.BackHomeTargetPopup = HomePopupType.LoadToHome;
                }
            }
            else if (SceneManager.GetActiveScene().name == "SC_Home")
            {
                // In the home scene, 8 hours or more stops the music and reloads at once.
                if (lastPauseDateTime.AddHours(8).Ticks <= System.DateTime.Now.Ticks)
                {
                    JinXHomeUiController.curPopupType = HomePopupType.LoadToHome;
                    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopCurBGM();
                    MgrLoadScene.instance.GoLoadScene();
                }
            }
        }
    }

    // 清理绑定
    private void OnDestroy()
    {
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.RemoveEvent(this);
    }
}
