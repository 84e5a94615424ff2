/// <summary>
/// Plain mutable holder for a HeiDongSSSongType value and an int NeedChouTimes, with no behavior.
/// </summary>
public class SongData
{
    public HeiDongSSSongType curSongType;
    public int NeedChouTimes;
}
