/*
 * Shows or hides its first child. Start registers this component for the log-out page notification
 * and caches that child.
 */
using UnityEngine;

public class LogOutController : MonoBehaviour
{
    GameObject controller;
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_LOG_OUT_PAGE_SHOW);
        controller = transform.GetChild(0).gameObject;
    }

    void LogOutPageShow()
    {
        controller.SetActive(true);
    }

    void LogOutPageHide()
    {
        controller.SetActive(false);
    }
}
