/// <summary>
/// Read-only chat message record that derived types create through a protected constructor. A
/// nested abstract builder collects the values, and each concrete builder's BuildMessage picks the
/// message type. Fields left unset keep these defaults: the sender is self, the id and send time
/// are empty, the channel is the app-wide constant, and user info is null.
/// </summary>
public class LiaoTianMessage
{
    protected LiaoTianMessage(bool isSelf, SunnyChannel channel, string id, string sendTime,
        LiaoTianPlayerInfoDetail userInfo, LiaoTianMessageType msgType)
    {
        this.IsSelf = isSelf;
        this.Channel = channel;
        this.Id = id;
        this.SendTime = sendTime;
        this.UserInfo = userInfo;
        this.MsgType = msgType;
    }

    public bool IsSelf { get; }

    public string Id { get; }

    public SunnyChannel Channel { get; }

    public string SendTime { get; }

    public LiaoTianPlayerInfoDetail UserInfo { get; }

    public LiaoTianMessageType MsgType { get; }

    public abstract class BuilderBase
    {
        protected bool Builder_IsSelf = true;

        protected string Builder_Id = "";

        protected SunnyChannel Builder_Channel = AppConstant.SunnyChannel;

        protected string Builder_SentTime = "";

        protected LiaoTianPlayerInfoDetail Builder_UserInfo;


        /// <summary>
        /// Each setter returns the base builder type. A chain started on a derived builder can
        /// still end in BuildMessage, which calls the derived override.
        /// </summary>
        public BuilderBase SetIsSelf(bool isSelf)
        {
            Builder_IsSelf = isSelf;
            return this;
        }

        public BuilderBase SetId(string id)
        {
            Builder_Id = id;
            return this;
        }

        public BuilderBase SetChannel(SunnyChannel channel)
        {
            Builder_Channel = channel;
            return this;
        }

        public BuilderBase SetSentTime(string sentTime)
        {
            Builder_SentTime = sentTime;
            return this;
        }

        public BuilderBase SetUserInfo(LiaoTianPlayerInfoDetail userInfo)
        {
            Builder_UserInfo = userInfo;
            return this;
        }

        /// <summary>
        /// Each subclass picks its own message type here and may fill in defaults before it
        /// constructs the message.
        /// </summary>
        public abstract LiaoTianMessage BuildMessage();
    }
}
