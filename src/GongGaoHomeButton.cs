/*
 * Home-screen button for announcements. The button shows only while the count of showable entries
 * is above zero, and its new badge shows only while the unread count is above zero. Both
 * subscriptions are made in Awake and removed in OnDestroy.
 */
using BrireRel;
using UnityEngine;

public class GongGaoHomeButton : MonoBehaviour
{
    [SerializeField] private GameObject newGo;

    private void Awake()
    {
        SingleTon<GongGaoDataManager>.ShareSingleTon.GongGaoCanShowCount.AddEvent(OnChange);
        SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.AddEvent(OnChangeNew);
    }

    private void OnChange(int count)
    {
        gameObject.SetActive(count > 0);
    }
    
    private void OnChangeNew(int count)
    {
        newGo.SetActive(count > 0);
    }

    /// <summary>
    /// Hides the player model while the window is open. On close it refreshes the model and calls
    /// AndroidBackBthQuitGame.
    /// </summary>
    void OnClicked()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        GongGaoWindow.ShowGongGao(()=>{
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            JinXHomeUiController.AndroidBackBthQuitGame();
        });
    }
    
    private void OnDestroy()
    {
        SingleTon<GongGaoDataManager>.ShareSingleTon.GongGaoCanShowCount.RemoveEvent(OnChange);
        SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.RemoveEvent(OnChangeNew);
    }
}
