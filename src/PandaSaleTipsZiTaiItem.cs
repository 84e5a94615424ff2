/*
 * Shows one pose entry in the tips window: its localized name, looked up through the goods config
 * by ZiTaiId, and two rates divided by 100 and formatted with "P2", as PandaSaleTipsItem does.
 */
using BrireRel;
using UnityEngine;

public class PandaSaleTipsZiTaiItem : MonoBehaviour
{
    [SerializeField]
    private UILabel labZiTaiName;
    [SerializeField]
    private UILabel labLeftGaiLv;
    [SerializeField]
    private UILabel labRightGaiLv;


    public void InitData(ShanZhiZiTaiConfig data, float leftGaiLv, float rightGaiLv)
    {
        GoodsInfo goodsInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(data.ZiTaiId);
        
        labZiTaiName.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName));
        
        labLeftGaiLv.SetTextEx((leftGaiLv/100f).ToStringEX("P2"));
        labRightGaiLv.SetTextEx((rightGaiLv/100f).ToStringEX("P2"));
    }
}
