/*
 * Fades this object's UIPanel alpha to 0 or 1 when the hide or show notification arrives, over the
 * seconds the notification gives.
 */
using UnityEngine;
using DG.Tweening;
public class JinXUiTween : MonoBehaviour
{
    private UIPanel uiPanel;
    private bool resetDo = false;


    // Use this for initialization
    void Start()
    {
        // Other code may call Reset before Start, and this flag prevents a second registration.
        if (!resetDo) Reset();
    }

    public void Reset()
    {
        resetDo = true;
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_ALPHA_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UI_ALPHA_SHOW);

        uiPanel = this.GetComponent<UIPanel>();
    }

    void JinxUiAlphaHide(Notification notif)
    {
        // The "time" entry must hold a boxed float or the cast fails; show reads "timeShow"
        // instead.
        var time = (float)notif.data["time"];
        DOTween.To(() => uiPanel.alpha, x => uiPanel.alpha = x, 0f, time);
    }

    void JinxUiAlphaShow(Notification notif)
    {
        var timeShow = (float)notif.data["timeShow"];
        DOTween.To(() => uiPanel.alpha, x => uiPanel.alpha = x, 1f, timeShow);
    }
}
