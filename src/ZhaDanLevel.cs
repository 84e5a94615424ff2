/// <summary>
/// Three levels, A, B and C, valued 0, 1 and 2 in order.
/// </summary>
public enum ZhaDanLevel
{
	A,
	B,
	C
}
