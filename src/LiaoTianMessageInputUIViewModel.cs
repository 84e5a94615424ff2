/*
 * View model for the send box. A bindable flag gates sending and drives the button state. Each
 * accepted send starts a ten-second cooldown measured from server time, clears the input, and then
 * hands the text to the callback set by SetSendMessageCallback.
 */
using System;
using BrireRel;

[UnityEngine.RequireComponent(typeof(LiaoTianMessageInputUIView))]
public class LiaoTianMessageInputUIViewModel : ViewModeBase<LiaoTianMessageInputUIView>
{
    private BindableProperty<bool> canSendMsg = new BindableProperty<bool>(true, true);
    
    private Action<string> mSendMessage;

    protected override void OnInite()
    {
        mUIView.ResetInputChat();
        canSendMsg.AddEvent(mUIView.SetBtnStatus, -1);
    }


    public void SetSendMessageCallback(Action<string> callback)
    {
        mSendMessage = callback;
    }

    
    private void ClickSendMessage()
    {
        if (!canSendMsg.Value)
        {
            return;
        }
        
        string input = mUIView.GetInputChat();
        if (string.IsNullOrEmpty(input))
        {
            return;
        }

        canSendMsg.Value = false;
        // The converted server time is used as a DateTime tick count, and the cooldown ends ten
        // seconds after it.
        var  endTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        mUIView.SetDaoJiShi(endTime.AddSeconds(10), () =>
        {
            canSendMsg.Value = true;
        });

        mUIView.ResetInputChat();
        mSendMessage?.Invoke(input);

    }
}
