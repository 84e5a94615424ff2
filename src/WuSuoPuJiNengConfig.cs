/*
 * One level of a WuSuoPu JiNeng, with its values kept as strings. NextLevelData links each level
 * to the next, forming a chain.
 */
using BrireRel;

public class WuSuoPuJiNengConfig
{
    public WuSuoPuJiNengType JiNengType;
    public string Level ;
    public string LevelUpCost ;
    public string NowLevelValue ;
    public string NowLevelValue2 ;

    public WuSuoPuJiNengConfig NextLevelData;//下一级属性
}
