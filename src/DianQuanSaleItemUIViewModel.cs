/*
 * Sale item for one currency offer whose product id and amount are kept in transformed form. Both
 * are recovered by passing the sale fields through QiaoGeNiuBi.LianHuaQingWenstr and removing the
 * strings that dianQuanService returns, and the id drives both the displayed prices and the
 * purchase. After a verified payment, ClickBuyButton calls OnBuySuccess and shows a "q004" reward
 * of the recovered amount, then runs OnCloseChestUi when that reward page closes.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HuoBiSaleItemUIView))]
public class DianQuanSaleItemUIViewModel : HuoBiSaleItemUIViewModel
{
    private QiaoYeBiManager dianQuanService =>
        JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager();

    public override void SetHuoBiSaleItem(HuoBiSaleData saleData, System.Action onBuySuccessCallBack,
        System.Action onBuyFailedCallBack,
        System.Action onCloseChestUiCallBack)
    {
        base.SetHuoBiSaleItem(saleData, onBuySuccessCallBack, onBuyFailedCallBack, onCloseChestUiCallBack);

        var mimijifenid = dianQuanService.GetJFDianIDMiShi();
        var miMiShuLiang = dianQuanService.GetShuLiangMiShi();
        // If either service string is null or empty, the item logs an error and hides itself,
        // leaving no price or count set.
        if (string.IsNullOrEmpty(mimijifenid) || string.IsNullOrEmpty(miMiShuLiang))
        {
            Debug.LogError("点券促销数据秘钥为空");
            HideView();
            return;
        }

        // Replace removes every occurrence of the service string from the transformed value, not
        // just a leading one.
        var id = QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoMaoTaiId).Replace(mimijifenid, "");
        mUIView.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(id, "0"));
        mUIView.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService
            .GetLocalizedDouZuanPriceString(id, "0"));
        mUIView.SetBuyButtonStatus(false, JinxBillingService.IsPayForDouZuan);
        var userHuoBiCount = QiaoGeNiuBi.LianHuaQingWenstr(saleData.CuXiaoShuLiang).Replace(miMiShuLiang, "");
        mUIView.SetHuoBiCount(userHuoBiCount);
    }

    protected override void ClickBuyButton()
    {
        var mimijifenid = dianQuanService.GetJFDianIDMiShi();
        if (string.IsNullOrEmpty(mimijifenid))
        {
            return;
        }

        var zhiFuId = QiaoGeNiuBi.LianHuaQingWenstr(mSaleData.CuXiaoMaoTaiId).Replace(mimijifenid, "");

        JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(zhiFuId, (msg) =>
        {
             var tmpCuoDian = LocDBFeeChargingOpt.instance.getFee(zhiFuId);
               // A missing fee record for zhiFuId, or a goodsCode that differs from msg, is
               // reported through ShowYouCHEATme and shows the pay-failed popup, and nothing is
               // granted.
               if (tmpCuoDian == null || !tmpCuoDian.goodsCode.Equals(msg))
               {
                   GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + zhiFuId + "===" + msg);
                   JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
                   return;
               }

               var miMiShuLiang = dianQuanService.GetShuLiangMiShi();
               if (string.IsNullOrEmpty(miMiShuLiang))
               {
                   return;
               }

               OnBuySuccess();

               // IntTool.Parse turns the recovered amount into the reward count; OnBuySuccess has
               // already run by this point.
               int count = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mSaleData.CuXiaoShuLiang).Replace(miMiShuLiang, ""));
               var newReward = new JinxReward
               {
                   rewardType = "q004",
                   rewardCount = count
               };

               chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(newReward,
                   OnCloseChestUi);

           },
            OnBuyFailed);
    }
}
