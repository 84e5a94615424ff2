/// <summary>音频的类别（配置表的 SourceType 列）</summary>
public enum AudioSourceType
{
    BGM = 0,
    Bgm = BGM,
    YinXiao = 1,
    YuYin = 2,
}
