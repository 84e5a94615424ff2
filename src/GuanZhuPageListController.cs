/*
 * Shows or hides a panel of social-page buttons and opens outside pages or apps from them.
 * ShowGuanZhuWindows stores a callback, shows the panel with only the Facebook and Discard buttons
 * active and flags the grid for layout. JumpToSina and JumpToWeChat invoke that callback before
 * opening their target. The WeChat path first copies an ID to the clipboard and shows a prompt
 * window, which JumpToWeChat hides again.
 */
using UnityEngine;

public class GuanZhuPageListController : MonoBehaviour
{
    [SerializeField]
    private GameObject GobjGuanZhuViewParent;
    [SerializeField]
    private GameObject GobjGoWeChatWindows;


    [SerializeField]
    private UIGrid listParent;

    [SerializeField]
    private GameObject WeiBoBtn;
    [SerializeField]
    private GameObject WeiXinBtn;
    [SerializeField]
    private GameObject TapTapBtn;
    [SerializeField]
    private GameObject FacebookBtn;
    [SerializeField]
    private GameObject DiscardBtn;

    private System.Action mOnClickGuanZhu;

    public void ShowGuanZhuWindows(System.Action onClickGuanZhu)
    {
        mOnClickGuanZhu = onClickGuanZhu;

        ShowGuanZhuViewParentOrNot(true);

        WeiBoBtn.SetActive(false);
        WeiXinBtn.SetActive(false);
        TapTapBtn.SetActive(false);
        FacebookBtn.SetActive(true);
        DiscardBtn.SetActive(true);

        // Turning children on or off does not move the others, so the grid is asked to reposition.
        listParent.repositionNow = true;
    }

    public void HideGuanZhuWindow()
    {
        ShowGuanZhuViewParentOrNot(false);
    }

    private void VisitFaceBookPage()
    {
        Application.OpenURL("https://www.facebook.com/examplegamepage");
    }
    private void VisitDiscordPage()
    {
        Application.OpenURL("https://discord.gg/exampleinvite");
    }
    private void JumpToSina()
    {
        mOnClickGuanZhu?.Invoke();
         Application.OpenURL("https://weibo.com/p/0000000000000000/home?from=page_100606&mod=TAB#place");
    }
    private void JumpToWeChat()
    {
        // Hidden before leaving the app so the prompt is not still open when the user returns.
        HideGoWeChatWindows();
        mOnClickGuanZhu?.Invoke();
        Application.OpenURL("weixin://");
    }
    private void JumpToTapTap()
    {
    }
    private void CopyWeChatIDOpenGoWeChatWindows()
    {
        GUIUtility.systemCopyBuffer = "examplegame_wx";
        GobjGoWeChatWindows.SetActive(true);
    }

    private void HideGoWeChatWindows()
    {
        GobjGoWeChatWindows.SetActive(false);
    }
    private void ShowGuanZhuViewParentOrNot(bool isNeedShow)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjGuanZhuViewParent, isNeedShow);
    }
}
