/// <summary>
/// Pairs an integer outcome value with the float probability of that outcome.
/// </summary>
public class BreakThroughProb
{
    public int value;
    public float prob;
};
