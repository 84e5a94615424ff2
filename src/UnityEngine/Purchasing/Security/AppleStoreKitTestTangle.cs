/*
 * Stores an encoded byte payload beside an order table and a key. Data() rebuilds the plain bytes
 * by handing these three fields to the shared decoding helper, or returns null when IsPopulated is
 * false.
 */
namespace UnityEngine.Purchasing.Security {
    public class AppleStoreKitTestTangle
    {
        public static byte[] Data() {
        	// The flag is checked before any decoding, so a null return does no decoding work.
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
        /// <summary>
        /// FromBase64String runs in the static initializer once per type, before Data() first reads
        /// this field.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("TAkpCDc+O208MjQwa0xXSl1zUUyzlM2niDEAm1ZD8x5oMiLZselKTjWDAKhTPvzENd2taPWp8IIdzGDxc6uDMsCZGQbwWeEc8GYnTQbiq+P3XARVuGELtPIOPhIpI7Vx9jDHXr1AcPb4/SopUjc0lhc98ldCXEcYa0xXSl1zUUwIJi81CggIDAgJCQ8k1zGwQF32ucq1St8/IlYeKs8KifdAlGWCBmdoE2QRtOX67xIv5xqMWE4PatTHlCFlNC0XsjfNsfDvEyXv3ECQl5BVn/niUBVe9PcRM2gU2xK+cL7PNTk5Mz04CGcJKQg3PjttCGcJKQg3PjttPDs0MGtMV0pdc1HfV9gj3jVQ9R1W+04wzXIzlkJMBDgIujkyOro5OTjjR6gEFEs3468eocOLsm2n1yUQgGcS6UunDX8Pg34IujtMCLo6ZJg7Ojk6Ojk5CDU+MbTZSeNyfcsVIa47brmefNZNT2Nr+sPeZyr5Ojs5ODmbAwgBCDc+O23PNTk5Mz04O7o5OTiKONgEydDRWjI0MGtMV0pdc1FMCSkINz47bTwzcL7PNTkxOS4wa0xXSl1zUUwIujk6bWsJLwgtPjESvnC+zzU5MTkuMDMIMT47bTw+KzptawkvCC0+MRK+JSs5Occ8PQg7OTnHCDY+O20lNzmF+O4leKZvgQCoT05q6pBzSFaAXxRN3nSJKuvF2ydmNUWAYO+YRNxHCDI+MBM+OT09Pzs7CDU+MRK+cL7rTijKyFHU9VqhScFYsrxwAPyFs9OPeLkFvwVIaen8ZbWd5EdSYCLmKrvuv0BVoYVmizLYoPbO0vu2VVE5xzw8Ozo6vAguPjttJR05Occ8NAkiqbiBh9008wSDNnxaHsI8EY5xMwF083dW+Itnj62CgZBlckyT11dfHYGTVAtdleD6okBwN9H0+R81/hoINT4xEr5wvs81OTk5PTg7ujk3+H8Qc9Ni+RMxbhSdkjE7QwoJ5NAJKQg3PjttPDM0MGtMV0pdc1FMCfyRM4v3WjfDjITP47xmENN/NcnVDQoLDWIvNQwICAsKDwkPDQoLDWJbk6+iE/sS4OiK2e1iNQEjV18QkTw7NDBrTFdKXXNRTAkpCDc+O208eZ1GMbWCBQX1SG/g1dft4k/wqzw0MGtMV0pdc1FMCTMIMT47bTw+KybUE6k9nwV3");
        private static int[] order = new int[] { 9,19,23,15,36,38,6,22,25,43,26,19,25,17,14,33,43,24,27,31,33,25,38,31,28,32,39,30,34,42,41,42,43,33,35,35,37,39,41,41,40,42,43,43,44 };
        private static int key = 56;

        /// <summary>
        /// This field is fixed at true and readonly, so Data() here always returns the helper's
        /// result.
        /// </summary>
        public static readonly bool IsPopulated = true;
    }
}
