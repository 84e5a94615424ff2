/// <summary>
/// A sale config that adds MaxSongTimes, stored as a string, to HuoBiCount.
/// </summary>
public class WuSuoPuCuXiaoConfig : WuSuoPuCuXiaoConfigBase
{
    public string MaxSongTimes;
}
