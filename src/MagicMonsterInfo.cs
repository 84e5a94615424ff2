/// <summary>
/// Holds four string fields, callType, enermyType, offSetZ and offSetX, with no behaviour.
/// </summary>
public class MagicMonsterInfo
{
    public string callType;
    public string enermyType;
    public string offSetZ;
    public string offSetX;
}
