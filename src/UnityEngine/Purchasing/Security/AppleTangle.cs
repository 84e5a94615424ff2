/*
 * Keeps an encoded byte payload with its order table and key. Data() returns the plain bytes by
 * passing all three to the shared decoding helper. IsPopulated gates that call: when it is false,
 * Data() returns null instead of decoding, so callers must handle a null result.
 */
namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            // Base64 conversion of data runs once during static initialization, but this decoding
            // step runs again on every call.
            return Obfuscator.DeObfuscate(data, order, key);
        }
        private static byte[] data = System.Convert.FromBase64String("64iK+0nK6fvGzcLhTYNNPMbKysq8vOWqu7unruWopKbkqru7p66oqqmnruu4v6qlr6q5r+u/rrmmuOuqxs3C4U2DTTzGysrOzsvIScrKy5ex+0nKvfvFzcie1sTKyjTPz8jJykDSQhUygKc+zGDp+8kj0/Uzm8IYYxe16f4B7h4SxB2gH2nv6No8amfMJ7bySECY6xjzD3p0UYTBoDTgN3U/uFAlGa/EALKE/xNp9TKzNKAD1E5ITtBS9oz8OWJQi0XnH3pb2RNeVbHHb4xAkB/d/PgAD8SGBd+iGqWv66ikpa+iv6KkpbjrpK3rvriu66qlr+uorrm/oq2iqKq/oqSl67tJysvNwuFNg008qK/OyvtKOfvhzb+jpLmiv7L63fvfzciez8jYxoq7S9/gG6KMX73CNT+gRuWLbTyMhrTli208jIa0w5X71M3Intboz9P73ftJz3D7Schoa8jJysnJysn7xs3CfvFmP8TFy1nAeurd5b8e98YQqd3Oy8hJysTL+0nKwclJysrLL1piwmBoulmMmJ4KZOSKeDMwKLsGLWiHfNB2WInv2eEMxNZ9hleVqAOAS9ysRMN/6zwAZ+frpLt99Mr7R3yIBO37783Ins/A2NaKu7unruuIrrm/3fvfzciez8jYxoq7u6eu65mkpL+SbM7Ct9yLndrVvxh8QOjwjGgepOfrqK65v6Ktoqiqv67ru6Snoqiy7ykgGny7FMSOKuwBOqazJix+3Nzk+0oIzcPgzcrOzszJyftKfdFKeMOV+0nK2s3Intbrz0nKw/tJys/7suuquLi+pq6466qoqK67v6qlqK7N+8TNyJ7W2MrKNM/O+8jKyjT71s3IntbFz93P3+AbooxfvcI1P6BGz83YyZ6Y+tj72s3Ins/B2MGKu7t6+5Mnkc/5R6N4RNYVrrg0rJWud7+iraKoqr+u66my66qlsuu7qrm/uaqov6Koruu4v6q/rqaupb+45fsS/bQKTJ4SbFJy+YkwEx66VbVqmbunruuZpKS/64iK+9Xcxvv9+//54U2DTTzGysrOzsv7qfrA+8LNyJ7EVvY44ILj0QM1BX5yxRKV1x0A9uukreu/o67rv6Oupeuqu7unoqiqu6eu64iuub+iraKoqr+ipKXrir7UWhDVjJsgziaVsk/mIP1pnIeeJ4611Iegm12KQg+/qcDbSIpM+EFKAtK5PpbFHrSUUDnuyHGeRIaWxjqCE71U+N+uarxfAubJyMrLymhJyqeu64KlqOX67fvvzciez8DY1oq7RLhKqw3QkMLkWXkzj4M7q/NV3j79Uofms3wmR1AXOLxQOb0ZvPuECpmup6Kqpaiu66Sl67+jorjrqK65w+DNys7OzMnK3dWjv7+7uPHk5Lyv/ujegN6S1nhfPD1XVQSbcQqTm/75+v/7+P2R3Mb4/vv5+/L5+v/7tIpjUzIaAa1X76DaG2hwL9DhCNT27azrQfihPMZJBBUgaOQymKGQr/j9kfup+sD7ws3Ins/N2MmemPrYoq2iqKq/oqSl64q+v6OkuaK/svr72s3Ins/B2MGKu7unruuCpajl+guo+Lw88cznnSARxOrFEXG40oR+m2FBHhEvNxvCzPx7vr7q");
        /// <summary>
        /// Order and key are consumed together with data, so the three fields only make sense as a
        /// set.
        /// </summary>
        private static int[] order = new int[] { 13,36,42,47,28,16,54,51,50,49,18,43,45,34,16,32,31,34,23,31,24,59,59,23,45,52,44,53,37,33,40,33,40,42,44,39,46,58,54,46,59,41,58,59,52,58,53,47,55,55,54,53,58,53,58,56,58,59,58,59,60 };
        private static int key = 203;

        /// <summary>
        /// This field is readonly and set to true, so with this value Data() always reaches the
        /// decoding step.
        /// </summary>
        public static readonly bool IsPopulated = true;
    }
}
