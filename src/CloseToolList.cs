/*
 * Button handler that broadcasts the tool-list hide notification with this component as sender.
 */
using UnityEngine;


public class CloseToolList :MonoBehaviour {

    public void OnClick() {
        NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_TOOL_HIDE);
    }
}
