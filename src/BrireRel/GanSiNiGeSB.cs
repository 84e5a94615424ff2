/*
 * Thin wrappers over FaLaoHuHang. DecrypToInt is an extension on string, so callers write
 * stored.DecrypToInt(onError), and it catches any exception from decryption.
 */
using System;

namespace BrireRel
{
    /// <summary>整数的加密存放（与 FaLaoHuHang 同一套 AES）。密文被改坏时 DecrypToInt 调用 onError（作弊处理）并返回 0。</summary>
    public static class GanSiNiGeSB
    {
        public static string Encryp(int value)
        {
            return FaLaoHuHang.JiaFaLao(value);
        }

        public static int DecrypToInt(this string value, Action onError = null)
        {
            try
            {
                return FaLaoHuHang.JieFaLaoZheng(value);
            }
            catch (Exception)
            {
                onError?.Invoke();
                return 0;
            }
        }
    }
}
