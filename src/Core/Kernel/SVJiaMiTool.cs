/*
 * Builds request signatures. Parameters are sorted by key, joined as key=value pairs with '&', and
 * the resulting string is passed to HmacSha256Generator with the fixed key. GetRandon32string
 * supplies a random nonce made of letters and digits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Kernel.Cipher;

namespace Core.Kernel
{
    /// <summary>请求签名：参数按名排序拼成 name=value&amp;...，用密钥做 HMAC-SHA256</summary>
    public static class SVJiaMiTool
    {
        private const string MiYao = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random random = new Random();

        /// <summary>32 位随机字符串（nonceStr）</summary>
        public static string GetRandon32string()
        {
            StringBuilder sb = new StringBuilder(32);
            // Random is not thread-safe, so the shared instance is locked while characters are
            // drawn.
            lock (random)
            {
                for (int i = 0; i < 32; i++)
                {
                    sb.Append(Chars[random.Next(Chars.Length)]);
                }
            }
            return sb.ToString();
        }

        public static string GetMiYao20Mi(List<CanShuData> canShu)
        {
            // Sorts a copy, so the caller's list keeps its order; for example, keys b=2 and a=1
            // are signed as a=1&b=2, with values appended unescaped.
            List<CanShuData> sorted = new List<CanShuData>(canShu);
            sorted.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
            StringBuilder sb = new StringBuilder();
            foreach (CanShuData data in sorted)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(data.Key).Append('=').Append(data.Value);
            }
            return HmacSha256Generator.Generate(sb.ToString(), MiYao);
        }
    }
}
