

/// <summary>
/// Extends XunBaoCuXiaoConfigBase with only a MaxSongTimes value stored as a string.
/// </summary>
public class XunBaoCuXiaoConfig : XunBaoCuXiaoConfigBase
{
    public string MaxSongTimes;
}
