/*
 * View contract with one method that sets UI anchors on a target Transform using an int offset.
 */
using UnityEngine;
using UnityEngine.UI;

public interface ILiaoTianTextMessageItemUIView
{
    void SetUIWidgetAnchors(Transform target, int offset);
}
