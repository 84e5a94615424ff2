
/// <summary>
/// Adds no members, so it only gives HuoDongDuiHuanData the XunBaoDuiHuanConfig type.
/// </summary>
public class XunBaoDuiHuanConfig : HuoDongDuiHuanData
{
}
