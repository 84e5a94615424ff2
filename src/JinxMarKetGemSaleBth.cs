/*
 * Drives one discounted gem offer button. A caller fills its labels and sale data, and a click
 * starts a purchase through JinxBillingService. The second callback passed to YouDianDonxi starts
 * a YouDianDonXiRMB attempt. On either path, success is accepted only when the returned string
 * matches the expected product, and then GetDailyRewardAction grants the gems. That grant switches
 * the button to its got state, shows the reward window, marks the gem sale as bought and posts an
 * asset refresh.
 */
using System;
using UnityEngine;

public class JinxMarKetGemSaleBth : MonoBehaviour
{
    public UILabel LabPrice;
    public UILabel LabYuanjia;
    public UILabel LabYuanCoinCount;
    public UILabel LabSongCoinCount;

    public GameObject ObjBuyButton;

    public GameObject ObjGotit;
    public GameObject ObjYuanjia;


    /// <summary>
    /// 当前特价钻石数据
    /// </summary>
    private JinxMarketSaleGemData CurSaleGemData;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    /// <summary>
    /// Shows the sale price and original price, then shows either the buy button with the original
    /// price or the got marker; with _isGot true, both buy-related objects are hidden.
    /// </summary>
    public void SetButtoninfo(String _price, string _Yuanjiaprice, bool _isGot)
    {
        SetPrice(_price);
        SetYuanjia(_Yuanjiaprice);
        ObjBuyButton.SetActive(!_isGot);
        ObjYuanjia.SetActive(!_isGot);
        ObjGotit.SetActive(_isGot);
    }

    /// <summary>
    /// Runs once when the reward window closes after a purchase, then is set to null so later
    /// closes do nothing.
    /// </summary>
    private System.Action BuySuccCallBack;

    public void SetPrice(string _price)
    {
        SetUILabelText(LabPrice, _price);
    }

    public void SetSaleGemData(JinxMarketSaleGemData _SaleGem)
    {
        this.CurSaleGemData = _SaleGem;
    }


    private void SetYuanjia(string _price)
    {
        SetUILabelText(LabYuanjia, _price);
    }

    public void SetYuanGemCount(int _coincount)
    {
        SetUILabelText(LabYuanCoinCount, _coincount.ToString());
    }

    public void SetSongGemCount(int _coincount)
    {
        // Prefixes a plus sign, so a count of 50 shows as "+50".
        SetUILabelText(LabSongCoinCount, "+" + _coincount.ToString());
    }

    /// <summary>
    /// A label field left unassigned is skipped instead of throwing a NullReferenceException.
    /// </summary>
    private void SetUILabelText(UILabel _Lab, String _LabText)
    {
        if (_Lab != null)
        {
            _Lab.text = _LabText;
        }
    }

    private void SetUISpriteName(UISprite _sprite, string _spriteName)
    {
        if (_sprite != null)
        {
            _sprite.spriteName = _spriteName;
        }
    }

    /// <summary>
    /// Without sale data there is nothing to buy, so a click shows the pay-failed popup instead of
    /// contacting billing.
    /// </summary>
    private void OnClick()
    {
        if (CurSaleGemData != null)
        {
            this.ClickBuyButton();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
        }
    }

    private void ClickBuyButton()
    {
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(this.CurSaleGemData.realmoneytype,
            msg =>
            {
                // The callback string must equal the requested realmoneytype. On a mismatch, both
                // values go to ShowYouCHEATme and no gems are granted.
                if (msg != CurSaleGemData.realmoneytype)
                {
                    GameGate.sharedInstance.ShowYouCHEATme(
                        $"DianQuanChengGongHuiDiao==={CurSaleGemData.realmoneytype}==={msg}");
                }
                else
                {
                    FlurryStatisticsGame.DianQuan_DianQuanZhiFu(CurSaleGemData.realmoneytype,"JinxMarKetGemSaleBth","ClickBuyButton");
                    GetDailyRewardAction();
                }

                return;
            },
            (string dianQuanMsg = "") =>
            {
                // This path looks up the fee record for realmoneytype and accepts the result only
                // if it exists and its goodsCode equals the returned string. Otherwise it calls
                // ShowYouCHEATme and shows the pay-failed popup.
                JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(CurSaleGemData.realmoneytype,
                    msg =>
                    {
                        LocDBFeeCharging locDBFeeCharging =
                            LocDBFeeChargingOpt.instance.getFee(CurSaleGemData.realmoneytype);
                        if (locDBFeeCharging == null || locDBFeeCharging.goodsCode.Equals(msg) == false)
                        {
                            GameGate.sharedInstance.ShowYouCHEATme(
                                $"ChengGongHuiDiao==={CurSaleGemData.realmoneytype}==={msg}");
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
                        }
                        else
                        {
                            FlurryStatisticsGame.GaoChengGGetReward(msg,"JinxMarKetGemSaleBth","ClickBuyButton");
                            GetDailyRewardAction();
                        }

                        return;
                    }, _ => { JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed(); });


                // Called unconditionally after YouDianDonXiRMB, so it is recorded on every attempt
                // on this path, whichever outcome callback fires.
                FlurryStatisticsGame.PurchaseInfo(CurSaleGemData.realmoneytype, "JinxMarKetGemSaleBth",
                    "ClickBuyButton");
            });
    }

    /// <summary>
    /// The got state is shown and PaySuccessCallBack runs before the reward window opens. The
    /// granted amount is the base plus the bonus count: for example, RewardCount 100 and
    /// SongRewardCount 20 give 120 of reward type "q001".
    /// </summary>
    private void GetDailyRewardAction()
    {
        ObjGotit.SetActive(true);
        ObjBuyButton.SetActive(false);
        ObjYuanjia.SetActive(false);

        if (PaySuccessCallBack != null)
        {
            PaySuccessCallBack();
        }

        mAudioService.PlaytAudio("SFX_Buy_Succeed");
        JinxReward rewardItem = new JinxReward();
        rewardItem.rewardType = "q001";
        rewardItem.rewardCount = CurSaleGemData.RewardCount + CurSaleGemData.SongRewardCount;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rewardItem, CloseChestUICallBack,
            GetRewardWay.Normal);
        // Records this GemID as bought in the user info service.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetGemSaleIsBuy(CurSaleGemData.GemID, true);

        FlurryStatisticsGame.Diamond_Get_Way_RMB(CurSaleGemData.RewardCount + CurSaleGemData.SongRewardCount, true);
        // Posts JINX_ASSET_REFRESH with this component as sender after the gems are granted.
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_ASSET_REFRESH);
    }


    public void SetBuySuccCallBack(System.Action CallBack)
    {
        BuySuccCallBack = CallBack;
    }

    /// <summary>
    /// Passed to ChestRwdShowNEW as the close action. It runs BuySuccCallBack at most once, because
    /// it clears it afterwards.
    /// </summary>
    private void CloseChestUICallBack()
    {
        if (BuySuccCallBack != null)
        {
            BuySuccCallBack();
            BuySuccCallBack = null;
        }
    }

    /// <summary>
    /// 购买成功后的回调
    /// </summary>
    System.Action PaySuccessCallBack;

    /// <summary>
    /// 购买成功后的回调
    /// </summary>
    /// <param name="PaySuccessCallBack"></param>
    public void SetPaySuccessCallBack(Action PaySuccessCallBack)
    {
        // Replaces any earlier action. GetDailyRewardAction calls it right after switching to the
        // got state.
        this.PaySuccessCallBack = PaySuccessCallBack;
    }
}
