/*
 * Fills one message row from a MsgInfo and relays clicks. SetMsgInfo stores the message, renames
 * the GameObject to its id, then calls RefreshItem to push title, formatted show time and unread
 * tag into the controller.
 */
using System;
using BrireRel;
using UnityEngine;

public class JinxMessagePanelViewModel : ViewModeBase<JinxMessagePanelController>
{
    private Action<MsgInfo> mClickBuyButtonCallBack = null;
    private MsgInfo mMsgInfo;
    BindableProperty<bool> mIsNew = new BindableProperty<bool>(true);

    protected override void OnInite()
    {
        base.OnInite();
        mIsNew.AddEvent(mUIView.ShowNewTag);
    }

    public void SetMsgInfo(MsgInfo msgInfo)
    {
        mMsgInfo = msgInfo;
        this.name = msgInfo.id.ToStringEX();
        RefreshItem();
    }

    public void RefreshItem()
    {
        // Asterisks become apostrophes; for Arabic the result is then passed through the Arabic
        // fixer before display.
        String Title = mMsgInfo.title.Replace('*', '\'');
        if (GameLanguageIP.isAR)
        {
            Title = ArabicSupport.ArabicFixer.Fix(Title);
        }

        mUIView.SetTitleLab(Title);

        mUIView.SettimeInfoLab(DateTime.Parse(mMsgInfo.show_time, JinxServerTimeServiceImpl.cultureInfo)
            .ToString("yyyy/MM/dd HH:mm", JinxServerTimeServiceImpl.cultureInfo));
        // Read state is looked up by msg_type, not by the message id.
        bool isRead = JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
            .GetJinxMessageIsRead(mMsgInfo.msg_type);
        mUIView.ShowNewTag(!isRead);
    }

    public void SetOnclick(Action<MsgInfo> _onclick)
    {
        mClickBuyButtonCallBack = _onclick;
    }

    public void Onclick()
    {
        // Does nothing if SetOnclick was never called.
        mClickBuyButtonCallBack?.Invoke(mMsgInfo);
    }
}
