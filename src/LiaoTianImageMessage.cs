/*
 * An image chat message built through a nested builder that holds either raw image bytes or a
 * path. The builder uses the bytes constructor when bytes were given and the path constructor
 * otherwise. Both constructors pass the Image message type to the text message base, so a message
 * carries only one of the two sources.
 */
using System;

public class LiaoTianImageMessage : LiaoTianTextMessage
{
    private byte[] mImageDatas;

    private string mImagePath;

    private LiaoTianImageMessage(bool isSelf, SunnyChannel channel, string id, string sentTime,
        LiaoTianPlayerInfoDetail userInfo, string context, byte[] imageDatas) : base(isSelf, channel, id, sentTime,
        userInfo, context, LiaoTianMessageType.Image)
    {
        this.mImageDatas = imageDatas;
    }

    private LiaoTianImageMessage(bool isSelf, SunnyChannel channel, string id, string sentTime,
        LiaoTianPlayerInfoDetail userInfo, string context, string imagePath) : base(isSelf, channel, id, sentTime,
        userInfo, context, LiaoTianMessageType.Image)
    {
        this.mImagePath = imagePath;
    }

    public byte[] GetmImageDatas()
    {
        return mImageDatas;
    }

    public string GetImagePath()
    {
        return mImagePath;
    }

    public class Builder : LiaoTianTextMessage.Builder
    {
        private byte[] Builder_ImageDatas;

        private string Builder_ImagePath;

        public Builder(string context, byte[] imageDatas) : base(context)
        {
            this.Builder_ImageDatas = imageDatas;
        }

        public Builder(string context, string imagePath) : base(context)
        {
            this.Builder_ImagePath = imagePath;
        }

        public override LiaoTianMessage BuildMessage()
        {
            // A missing send time is filled with the current local time as a long time string. It
            // is written back into the builder, so a later build reuses the same time.
            if (string.IsNullOrEmpty(Builder_SentTime))
            {
                Builder_SentTime = DateTime.Now.ToLongTimeString();
            }

            // Null bytes select the path form, even when the path is also null.
            if (Builder_ImageDatas == null)
            {
                return new LiaoTianImageMessage(Builder_IsSelf, Builder_Channel, Builder_Id, Builder_SentTime,
                    Builder_UserInfo, Builder_Context, Builder_ImagePath);
            }

            return new LiaoTianImageMessage(Builder_IsSelf, Builder_Channel, Builder_Id, Builder_SentTime,
                Builder_UserInfo, Builder_Context, Builder_ImageDatas);
        }
    }
}
