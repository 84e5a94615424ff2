/// <summary>
/// 第三方
/// </summary>
public class Disanfang
{
    /// <summary>
    /// These are plain public fields without check strings; each is null until assigned.
    /// </summary>
    public string App_Chn;
    public string Pla_Chn;
    public string DiSanFangType;
    public string ICON;
}
