/// <summary>
/// 活动战场的配置
/// </summary>
public class HuoDongZhanChangConfig 
{
    /// <summary>
    /// Setters are protected, so only this class or a subclass can assign these values; all other
    /// code can only read them.
    /// </summary>
    public string HuoBiGamePerfebLuJin { get; protected set; }

    public string CheckPointHuoBiPrefabPath { get; protected set; }

    public string HuoBiGetParticalLuJin { get; protected set; }

    /// <summary>
    /// The only boolean property here; every other property is a string.
    /// </summary>
    public bool IsCanGetChest { get; protected set; }

    public string ChestGetParticalLuJin { get; protected set; }

    public string HuoBiGetAudioKey { get; protected set; }


    public string JieSuanBiaoShiName { get; protected set; }
    public string JieSuanModelName { get; protected set; }

}
