/// <summary>
/// Low starts at 1, so Middle is 2 and zero (the default) has no name.
/// </summary>
public enum ZhengDongType
{
	Low = 1,
	Middle,
	High = 3
}
