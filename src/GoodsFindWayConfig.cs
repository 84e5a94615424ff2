/// <summary>
/// 道具获取途径的配置
/// </summary>
public class GoodsFindWayConfig
{
    /// <summary>
    /// String fields stay null until assigned, because no constructor sets them.
    /// </summary>
    public string GoodsId;
    public string IconSpriteName;
    public AtlasTypes AtlasType;
    public string Title;
    public string Contents;
}
