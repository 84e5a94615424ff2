/// <summary>
/// IsDouble chooses the double or normal visual. The map sets BaseCount to 100.
/// </summary>
public class MarioGuaJiCoinData
{
    public bool IsDouble;
    public int BaseCount;
}
