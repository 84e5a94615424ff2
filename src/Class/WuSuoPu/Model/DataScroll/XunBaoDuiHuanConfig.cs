using BelmeRen.HuoDong.XunBaoWIndow;

public class XunBaoDuiHuanConfig : HuoDongDuiHuanData
{
}
