/// <summary>FaLaoHuHang 加密/解密的扩展方法写法：value.JiaFaLao()、baoan.JieFaLaoZheng() 等</summary>
public static class FaLaoHuHangExtension
{
    /// <summary>
    /// Each JiaFaLao overload forwards its receiver to the FaLaoHuHang method of the same name and
    /// returns that method's string.
    /// </summary>
    public static string JiaFaLao(this string rapper) { return FaLaoHuHang.JiaFaLao(rapper); }
    public static string JiaFaLao(this int rapper) { return FaLaoHuHang.JiaFaLao(rapper); }
    public static string JiaFaLao(this float rapper) { return FaLaoHuHang.JiaFaLao(rapper); }
    public static string JiaFaLao(this long rapper) { return FaLaoHuHang.JiaFaLao(rapper); }

    /// <summary>
    /// The JieFaLao* methods take a string and return a string, int, float or long by forwarding to
    /// the matching FaLaoHuHang method.
    /// </summary>
    public static string JieFaLaoZi(this string baoan) { return FaLaoHuHang.JieFaLaoZi(baoan); }
    public static int JieFaLaoZheng(this string baoan) { return FaLaoHuHang.JieFaLaoZheng(baoan); }
    public static float JieFaLaoFu(this string baoan) { return FaLaoHuHang.JieFaLaoFu(baoan); }
    public static long JieFaLaoChang(this string baoan) { return FaLaoHuHang.JieFaLaoChang(baoan); }
}
