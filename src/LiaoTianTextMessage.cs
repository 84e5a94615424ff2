/*
 * Text chat message that holds a content string. Its builder takes the text up front and fills in
 * the send time when none was set.
 */
using System;

public class LiaoTianTextMessage : LiaoTianMessage
{
    private string Context;

    /// <summary>
    /// This private constructor fixes the type to Text. The protected one below lets subclasses
    /// keep the text field under another type.
    /// </summary>
    private LiaoTianTextMessage(bool isSelf, SunnyChannel channel, string id, string sendTime,
        LiaoTianPlayerInfoDetail userInfo, string context) : base(isSelf, channel, id, sendTime, userInfo,
        LiaoTianMessageType.Text)
    {
        Context = context;
    }

    protected LiaoTianTextMessage(bool isSelf, SunnyChannel channel, string id, string sendTime,
        LiaoTianPlayerInfoDetail userInfo, string context, LiaoTianMessageType msgType) : base(isSelf, channel, id,
        sendTime, userInfo, msgType)
    {
        Context = context;
    }

    public string GetContext()
    {
        return Context;
    }

    public class Builder : BuilderBase
    {
        protected string Builder_Context;

        public Builder(string context)
        {
            Builder_Context = context;
        }

        public override LiaoTianMessage BuildMessage()
        {
            // An unset or empty time becomes the current local time. It is stored back in the
            // builder, so later builds from the same builder reuse that time.
            if (string.IsNullOrEmpty(Builder_SentTime))
            {
                Builder_SentTime = DateTime.Now.ToLongTimeString();
            }

            return new LiaoTianTextMessage(Builder_IsSelf, Builder_Channel, Builder_Id, Builder_SentTime,
                Builder_UserInfo, Builder_Context);
        }
    }
}
