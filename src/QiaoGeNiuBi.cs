/// <summary>
/// 数值/字符串的加密存放：BoJiBan 加密，LianHuaQingWenstr 解密回原文（与 FaLaoHuHang 同一套 AES）。
/// 密文被改坏时解密抛出异常，由调用方 catch 处理。
/// </summary>
public static class QiaoGeNiuBi
{
    public static string BoJiBan(this string rapper) { return FaLaoHuHang.JiaFaLao(rapper); }

    public static string BoJiBan(this int rapper) { return FaLaoHuHang.JiaFaLao(rapper); }

    public static string LianHuaQingWenstr(this string baoan) { return FaLaoHuHang.JieFaLaoZi(baoan); }
}
