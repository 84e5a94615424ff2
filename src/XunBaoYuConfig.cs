/// <summary>
/// One parsed XunBaoYuConfig row, with fields filled by column position.
/// </summary>
public class XunBaoYuConfig
{
    public int UnlockLevel;
    public string YuId;
    public string MaiJiaGe;
    public string YuBiaoShi;
}
