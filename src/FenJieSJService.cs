/*
 * Service for the SXCJBi goods amount that also passes fragment requests on to SXSuiPianSJService.
 * OnInitService stores a key made from a fixed name, and both the read and the write of the amount
 * use that key, so it must run before either of them. The fragment service is looked up from the
 * factory on every access.
 */
using System.Collections.Generic;

public class FenJieSJService
{
    private string SXCJBi;
    
    private SXSuiPianSJService _sxSuiPianSJService => JinxServiceFactory.SharedJinxServiceFactory().GetSXSuiPianSJService();
    public void OnInitService()
    {
        SXCJBi = FaLaoHuHang.JiaFaLao("ShengXingCJBi");
    }

   
    public string GetCjBiShu()
    {
        // The stored key is decoded with JieFaLaoZi before being used to query the amount; the
        // result stays a string.
        string num = FaLaoHuHang.JieFaLaoZi(SXCJBi);
        return JinxServiceFactory.SharedJinxServiceFactory().GetSunnyHaoService().GetYouGoodsShuLiang(num);
    }

    public void JiwaCJBiShu(string you)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetSunnyHaoService().JiwaYouGoodsShuLiang(SXCJBi, you);
    }

    public SXSuiPianConfigData GetZBFenJieData(string PinJieMi)
    {
        return _sxSuiPianSJService.GetZBFenJieData(PinJieMi);
    }

    public List<GoodsBaseData>  GetOwerFenJieList()
	{
        return _sxSuiPianSJService.GetOwerFenJieList();
    }
}
