// 内购相关的常量：点券的奖励类型
public static class IapContent
{
    /// <summary>
    /// Uses the same q-prefixed reward type format as the q000 reward built in
    /// JinxMarKetCoinSaleBth.
    /// </summary>
    public const string VIRTUAL_CURRENCY_NAME = "q004";
}
