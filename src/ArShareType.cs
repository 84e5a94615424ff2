// IOSHelper 记下的分享方式：0 直接保存相册，大于 0 为分享到抖音
public enum ArShareType
{
    SaveToAlbum = 0,
    DouYinShare = 1,
}
