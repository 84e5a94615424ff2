/// <summary>
/// Adds no members of its own; it gives this event a distinct HuoDongDuiHuanData type.
/// </summary>
public class WuSuoPuDuiHuanConfig : HuoDongDuiHuanData
{
    
}
