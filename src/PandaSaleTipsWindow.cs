/*
 * Fills the bag preview tips window. It sets the score labels for the limited and normal bags,
 * then twelve part and pose entries, each with two rate values. BagShopType picks the Panda or
 * Bunny ids, and both branches pass identical rates.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 熊猫礼包售卖预览面板
/// </summary>
public class PandaSaleTipsWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel normalBagJiFen;
    [SerializeField]
    private UILabel limitBagJiFen;
    [SerializeField]
    protected PandaSaleTipsItem TouSuiPian;    
    [SerializeField]
    protected PandaSaleTipsItem YiSuiPian;    
    [SerializeField]
    protected PandaSaleTipsItem ShouSuiPian;    
    [SerializeField]
    protected PandaSaleTipsItem KuSuiPian;    
    [SerializeField]
    protected PandaSaleTipsItem XieSuiPian;    
    [SerializeField]
    protected PandaSaleTipsZiTaiItem ZiTaiSuiPian;
    [SerializeField]
    protected PandaSaleTipsItem Tou;    
    [SerializeField]
    protected PandaSaleTipsItem Yi;    
    [SerializeField]
    protected PandaSaleTipsItem Shou;    
    [SerializeField]
    protected PandaSaleTipsItem Ku;    
    [SerializeField]
    protected PandaSaleTipsItem Xie;    
    [SerializeField]
    protected PandaSaleTipsZiTaiItem ZiTai;
   
    ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    PandaSaleDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();

    public void InitTipWindow(BagShopType bagShopType)
    {
        // ZhiFuMiYao is removed from both bag score strings after LianHuaQingWenstr. The rest is
        // shown as text and never parsed.
        var zhifumiyao = dataManager.ZhiFuMiYao;

        var limitSaleCoutnStr = dataManager.LmitSaleJiFenCount;
        

        var limitDianshuCOunt = limitSaleCoutnStr.LianHuaQingWenstr().Replace(zhifumiyao, ""); // 积分礼包点数计算
        
        // Both labels use the PandaSaleRewardTip4 language text as the format string, filled with
        // the score text.
        limitBagJiFen.SetTextEx(string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PandaSaleRewardTip4"), limitDianshuCOunt));
        
        var normalSaleCoutnStr = dataManager.NormalSaleJiFenCount;
        var normalDianshuCOunt = normalSaleCoutnStr.LianHuaQingWenstr().Replace(zhifumiyao, ""); // 积分礼包点数计算

        normalBagJiFen.SetTextEx(string.Format(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("PandaSaleRewardTip4"), normalDianshuCOunt));

        // A BagShopType other than Panda or Bunny leaves every part entry unset, while the score
        // labels are still filled.
        switch (bagShopType)
        {
            case BagShopType.Panda:
                 // The SuiPian items get 15.66 and 16.56, which PandaSaleTipsItem divides by 100
                 // before display.
                 TouSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("h00_16"), 15.66f, 16.56f);
                 YiSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e16_0"), 15.66f, 16.56f);
                 ShouSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e16_1"), 15.66f, 16.56f);
                 KuSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e16_2"), 15.66f, 16.56f);
                 XieSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e16_3"), 15.66f, 16.56f);
                 ZiTaiSuiPian.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e16"), 15.66f, 16.56f);
           
                 // The second row reuses the same ids with lower rates, and the pose entry gets
                 // 0.04 and 0.01.
                 Tou.InitData(mShanZhiManager.GetPartDataByPartId("h00_16"), 1.15f, 0.12f);
                 Yi.InitData(mShanZhiManager.GetPartDataByPartId("e16_0"), 1.15f, 0.12f);
                 Shou.InitData(mShanZhiManager.GetPartDataByPartId("e16_1"), 1.15f, 0.12f);
                 Ku.InitData(mShanZhiManager.GetPartDataByPartId("e16_2"), 1.15f, 0.12f);
                 Xie.InitData(mShanZhiManager.GetPartDataByPartId("e16_3"), 1.15f, 0.12f);
                 ZiTai.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e16"), 0.04f, 0.01f);
                break; 
            case BagShopType.Bunny:
                // Same layout as the Panda case, with the Bunny ids and pose that BunnySaleManager
                // also uses for its progress views.
                TouSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("h00_3"), 15.66f, 16.56f);
                YiSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e03_0"), 15.66f, 16.56f);
                ShouSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e03_1"), 15.66f, 16.56f);
                KuSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e03_2"), 15.66f, 16.56f);
                XieSuiPian.InitData(mShanZhiManager.GetPartDataByPartId("e03_3"), 15.66f, 16.56f);
                ZiTaiSuiPian.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e03"), 15.66f, 16.56f);
           
                Tou.InitData(mShanZhiManager.GetPartDataByPartId("h00_3"), 1.15f, 0.12f);
                Yi.InitData(mShanZhiManager.GetPartDataByPartId("e03_0"), 1.15f, 0.12f);
                Shou.InitData(mShanZhiManager.GetPartDataByPartId("e03_1"), 1.15f, 0.12f);
                Ku.InitData(mShanZhiManager.GetPartDataByPartId("e03_2"), 1.15f, 0.12f);
                Xie.InitData(mShanZhiManager.GetPartDataByPartId("e03_3"), 1.15f, 0.12f);
                ZiTai.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e03"), 0.04f, 0.01f);
                break; 
        }
    }
}
