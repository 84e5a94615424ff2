
/// <summary>
/// Holds one level of a JiNengType's data, with NextLevelData linking each entry to its next level.
/// </summary>
public class XunBaoJiNengConfig
{
    public XunBaoJiNengType JiNengType;

    public string Level;
    
    public string LevelUpCost;
    
    public string NowLevelValue;
    
    public XunBaoJiNengConfig NextLevelData;
}
