/*
 * Pins the message widget's right edge to the target's right edge plus offset. It then resets and
 * updates the anchors so the change applies at once.
 */
using BrireRel;
using UnityEngine;

public class LiaoTianTextMessageItemUIViewBase<T> : ViewBase, ILiaoTianTextMessageItemUIView where T : UIWidget
{
    [SerializeField]
    protected T showMessage;

    public void SetUIWidgetAnchors(Transform target, int offset)
    {
        showMessage.rightAnchor.Set(target, 1, offset);
        showMessage.ResetAnchors();
        showMessage.UpdateAnchors();
    }
}
