/*
 * Shows or hides this object's first child panel, and when showing it also posts
 * UI_PUSH_MAP_REFRESH_TEAMBOX after the panel is active.
 */
using UnityEngine;

public class PushMapToolControll : MonoBehaviour {
    void Start() {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.SHOW_PUSH_MAP_TOOL_CONTROLL);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.HIDE_PUSH_MAP_TOOL_CONTROLL);
    }

    public void ShowPushMapToolControll() {
        // Needs at least one child transform; GetChild(0) throws otherwise.
        this.transform.GetChild(0).gameObject.SetActive(true);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PUSH_MAP_REFRESH_TEAMBOX);
    }

    public void HidePushMapToolControll() {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }
}
