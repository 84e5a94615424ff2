public class WuSuoPuDuiHuanConfig : HuoDongDuiHuanData
{
    
}
