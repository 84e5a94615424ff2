/*
 * Keeps a single click callback, replaced on each SetOnClickGameClubButtonCallback call, and runs
 * it when the button handler fires, if one is set.
 */
using UnityEngine;

public class WXGameClubBtnControl : MonoBehaviour
{
    [SerializeField]
    UIWidget BtnRect;
    [SerializeField]
    string openLink;

    System.Action onClick;
    bool isInit = false;


    public void SetOnClickGameClubButtonCallback(System.Action callback)
    {
        onClick = callback;
    }

    void OnClickGameClubButton()
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}
