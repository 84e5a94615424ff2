/// <summary>数学工具</summary>
public static class Mathfx
{
    /// <summary>value 落在 a、b 之间的值（超出时取靠近的一端）</summary>
    public static int Interval(int a, int b, int value)
    {
        // Ordering a and b first lets callers pass the bounds either way round; for example,
        // Interval(10, 3, 12) gets min 3 and max 10 and returns 10.
        int min = a < b ? a : b;
        int max = a < b ? b : a;
        return value < min ? min : value > max ? max : value;
    }
}
