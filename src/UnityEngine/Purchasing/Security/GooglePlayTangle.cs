/*
 * Exposes a short fixed payload through Data(), which decodes the stored bytes with the order
 * table and key through the shared helper.
 */
namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
        private static byte[] data = System.Convert.FromBase64String("UExBQ0VIT0xERVI=");
        private static int[] order = new int[] { 5,4,7,5,9,5,10,10,8,12,13,13,12,13,14 };
        private static int key = 5;

        public static readonly bool IsPopulated = true;
    }
}
