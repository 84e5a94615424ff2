/*
 * Random helpers sharing one process-wide System.Random: ranged integers, an in-place shuffle, a
 * weighted pick, and a non-repeating sample built on the shuffle.
 */
using System.Collections.Generic;

/// <summary>随机数工具</summary>
public static class RandomEx
{
    private static readonly System.Random random = new System.Random();

    /// <summary>[0, max) 的随机整数</summary>
    public static int ForLoopNext(int max) { return random.Next(max); }

    /// <summary>[min, max) 的随机整数</summary>
    public static int ForLoopNext(int min, int max) { return random.Next(min, max); }

    /// <summary>原地打乱</summary>
    public static void Shuffle<T>(IList<T> list)
    {
        // Fisher–Yates: each position from the end swaps with a random index at or before it, so
        // every order is equally likely.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>按权重随机取一项</summary>
    public static T Random_Weight<T>(T[] items, float[] weights)
    {
        float total = 0;
        for (int i = 0; i < items.Length; i++) total += weights[i];
        // Example: weights [1, 3] give a total of 4. A draw of 2.5 becomes 1.5 after the first
        // weight and -1.5 after the second, so items[1] is returned.
        float value = (float)random.NextDouble() * total;
        for (int i = 0; i < items.Length; i++)
        {
            value -= weights[i];
            if (value < 0) return items[i];
        }
        // Reached only when rounding leaves value at or above zero after subtracting every weight;
        // the last item is then taken.
        return items[items.Length - 1];
    }

    /// <summary>不重复地随机取 count 项（不足时全取）</summary>
    public static List<T> GetBuChongFuRandomList<T>(List<T> list, int count)
    {
        // Works on a copy, so the caller's list keeps its order.
        List<T> pool = new List<T>(list);
        Shuffle(pool);
        return pool.GetRange(0, System.Math.Min(count, pool.Count));
    }
}
