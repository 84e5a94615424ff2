/// <summary>QiaoGeNiuBi 的另一个名字</summary>
public static class MileZaNiuBi
{
    /// <summary>
    /// Both members pass their argument unchanged to the same-named QiaoGeNiuBi method and return
    /// its result.
    /// </summary>
    public static string BoJiBan(string rapper) { return QiaoGeNiuBi.BoJiBan(rapper); }

    public static string LianHuaQingWenstr(string baoan) { return QiaoGeNiuBi.LianHuaQingWenstr(baoan); }
}
