/*
 * Forwards fragment count reads and changes to SXSuiPianSJService, which keeps its owned
 * dictionary up to date, and reads config from ShengXingConfigService using EquipID and Xingji.
 */
using UnityEngine;

public class ShengXingSJService
{
    private SXSuiPianSJService _sxSuiPianSJService => JinxServiceFactory.SharedJinxServiceFactory().GetSXSuiPianSJService();
    public string GetYouSXShuCLLiang(string SxCLGIDMI)
    {
        return _sxSuiPianSJService.GetYouSXShuCLLiang(SxCLGIDMI);
    }

    public void JiwaShengXCLShu(string SxCLGIDMI, string you)
    {
        _sxSuiPianSJService.JiwaShengXCLShu(SxCLGIDMI,you);
    }

    public ShengXingPeiZhiData GetShengXingData(string EquipID,string Xingji)
    {
        return ShengXingConfigService.GetShengXingData(EquipID, Xingji);
    }
}
