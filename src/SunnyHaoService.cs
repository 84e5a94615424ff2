/*
 * Stores per-item counts in SunnyPlayerPrefs under "SunnyHao_" plus the item id, always as encoded
 * strings; a missing entry reads as an encoded 0.
 */
using PreviewLabs;

/// <summary>
/// 玩家拥有的物品数量（加密存储）：按物品id读取、增减
/// </summary>
public class SunnyHaoService
{
    private const string KeyHead = "SunnyHao_";

    /// <summary>拥有的数量（加密串）</summary>
    public string GetYouGoodsShuLiang(string goodsId)
    {
        string you = SunnyPlayerPrefs.GetString(KeyHead + goodsId);
        return string.IsNullOrEmpty(you) ? FaLaoHuHang.JiaFaLao(0) : you;
    }

    /// <summary>增减数量（you 为加密的变化量），返回新的数量（加密串）</summary>
    public string JiwaYouGoodsShuLiang(string goodsId, string you)
    {
        // Decodes both values and adds them: a stored 5 with a change of -2 saves and returns the
        // encoded 3.
        int newYou = FaLaoHuHang.JieFaLaoZheng(GetYouGoodsShuLiang(goodsId)) + FaLaoHuHang.JieFaLaoZheng(you);
        string myNewYou = FaLaoHuHang.JiaFaLao(newYou);
        SunnyPlayerPrefs.SetString(KeyHead + goodsId, myNewYou, true);
        return myNewYou;
    }
}
