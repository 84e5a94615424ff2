
public class XunBaoDuiHuanConfig : HuoDongDuiHuanData
{
}
