/// <summary>
/// 枚举类不要删除，因为在JinxEventUpdateSelection.cs有定义，显示排行榜排名和活动发送的值相同类型的排名
/// </summary>

public enum JinxEventType
{
    /// <summary>
    /// Every value is written out, from 0 to 11, so reordering the lines keeps each type's number.
    /// </summary>
    TRAVELED = 0,
    TOTALSCORE = 1,
    MAXLEVEL = 2,
    TOTALMULTIPLE = 3,
    TOTALCOMBO = 4,
    TOTALPERFECT = 5,
    WEAPONCOUNT = 6,
    EQUIPCOUNT = 7,
    HAILCOUNT = 8,
    HEADICONCOUNT = 9,
    WEAPONMAXLEVEL = 10,
    HIGHESTSCORE = 11
}
