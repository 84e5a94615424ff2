/// <summary>
/// Holds plain public fields with no logic; strings start null and ints zero until assigned.
/// </summary>
public class SvInfo
{
    public string chnid;
    public string host;
    public string port;
    public int feeios;
    public int feeand;
    public int adsinstl;
    public int adsrwdvideo;
    public string adsrwdorder;
    public string adsinstlorder;
    public string datatime;
}
