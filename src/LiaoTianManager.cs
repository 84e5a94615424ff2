/*
 * Drives the chat side panel. InitLiaoTianManager subscribes to the shared data manager and wires
 * the input box, and ShowOrHide then slides the window in or out with a tween. The looping list is
 * created on the first show with the current message count, and after that each onMsgListChange
 * adds one row. Sent text passes through CheckContentSecurity into the data manager, whose change
 * event comes back to this panel as a new row.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LiaoTianManager : MonoBehaviour
{
    [SerializeField]
    private Transform windwo;

    [SerializeField]
    private UIScrollViewLooperList LooperList;

    [SerializeField]
    private LiaoTianMessageInputUIViewModel inputChat;

    [SerializeField]
    private AnimationCurve MyLiner;

    private bool mIsShowing;

    [SerializeField]
    private GameObject GobjHideLinShi;

    private LiaoTianDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetChatRoomDataManager();

    private ILiaoTianUserClient<LiaoTianMessage> mClient => null;

    /// <summary>
    /// The hidden x position is the panel width plus 150 further left; a panel 400 wide gives -550.
    /// </summary>
    private float windowOutValue => -LooperList.GetPanelWidth() - 150;

    private void Start()
    {
        gameObject.SetActive(false);
    }

    public void InitLiaoTianManager()
    {
        windwo.gameObject.SetActive(true);
        // Paired with the unsubscribe in OnDestroy.
        dataManager.onMsgListChange += OnGetNewMessage;
        inputChat.SetSendMessageCallback(SendTextMessage);

        inputChat.ShowView();
    }

    private void OnDestroy()
    {
        dataManager.onMsgListChange -= OnGetNewMessage;
    }

    public void ShowOrHide()
    {
        if (mIsShowing)
        {
            ClickHideWindow();
        }
        else
        {
            ClickShowWindow();
        }
    }

    private void ClickShowWindow()
    {
        // The list is built once, on the first show. Messages that arrived before then are covered
        // by the count read here, not by OnGetNewMessage.
        if (!mIsInitLooperList)
        {
            mIsInitLooperList = true;
            LooperList.InitWrapContent(dataManager.GetMsgs().Count, OnAddLooperItem);
        }

        if (mIsShowing)
        {
            return;
        }

        mIsShowing = true;
        // The overlay stays active during the slide-in and is switched off by the tween's
        // completion callback.
        GobjHideLinShi.SetActive(true);

        DoTweenTool.DoTweenLocalMoveX(windwo, windowOutValue, 0, 0.5f, MyLiner, false).OnComplete(HideLinShi);
    }

    private void ClickHideWindow()
    {
        if (!mIsShowing)
        {
            return;
        }

        mIsShowing = false;
        HideLinShi();

        // Slides out from the current x, so a hide started mid-show continues from where the
        // window is.
        DoTweenTool.DoTweenLocalMoveX(windwo, windwo.localPosition.x, windowOutValue, 0.5f, MyLiner, false);
    }

    public void OnHideHomeUi()
    {
        if (!mIsShowing)
        {
            return;
        }

        mIsShowing = false;
        HideLinShi();

        var pos = windwo.localPosition;
        // Snaps straight to the hidden position without a tween.
        windwo.localPosition = new Vector3(windowOutValue, pos.y, pos.z);
    }

    private void HideLinShi()
    {
        GobjHideLinShi.SetActive(false);
    }

    private void SendTextMessage(string inputValue)
    {
        CheckContentSecurity(SecurityContext =>
        {
            mClient?.SendText(SecurityContext, LiaoTianPlayerInfoDetail.BuildLiaoTianUserData().ToExtraDataString());
            dataManager.SendTextMessage(SecurityContext);
        }, inputValue);
    }

    private bool mIsInitLooperList = false;

    private void OnGetNewMessage()
    {
        if (!mIsInitLooperList)
        {
            return;
        }

        LooperList.AddSingleItem();
    }

    private void OnAddLooperItem(GameObject obj)
    {
        obj.GetComponent<LiaoTianMessageItemManager>().SetOnClickCallback(OnClickMessageItem);
    }

    private void OnClickMessageItem(LiaoTianMessage message)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        JinxCommonPopup.jinxCommonPopupInstance.ShowPlayerInfoPage(message.IsSelf, message.UserInfo,
            () => { NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH); }, null);
    }

    private void CheckContentSecurity(Action<string> onPass, string context)
    {
        // Passes the text through unchanged and calls onPass synchronously.
        onPass?.Invoke(context);
    }


}
