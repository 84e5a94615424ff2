/// <summary>
/// Names five part kinds, numbered 0 through 4 in declaration order, so reordering changes stored
/// values.
/// </summary>
public enum ZBPartType
{
	YiFu,
	ShouTao,
	KuZi,
	XieZi,
	FaXing
}
