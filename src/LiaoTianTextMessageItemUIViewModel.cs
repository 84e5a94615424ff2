/*
 * Shows a text message's content in its view. Arabic text is shaped first, own messages are tinted
 * yellow-green (184, 255, 0) and other messages are white.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LiaoTianTextMessageItemUIView))]
public class LiaoTianTextMessageItemUIViewModel : LiaoTianMessageItemUIViewModelBase<LiaoTianTextMessageItemUIView, LiaoTianTextMessage>
{
    private Color32 mOther = new Color32(255, 255, 255, 255);
    private Color32 mSelf = new Color32(184, 255, 0, 255);


    public override void SetMessageItem(LiaoTianTextMessage msg, bool isSelf)
    {
        SetMessageContext(msg.GetContext(), isSelf);
    }

    private void SetMessageContext(string context, bool isSelf)
    {
        if (ArabicCharChecker.IsArabicText(context))
        {
            context = ArabicFixerTool.FixLine(context);
        }
        mUIView.SetMessage(context, isSelf ? mSelf : mOther);
    }
}
