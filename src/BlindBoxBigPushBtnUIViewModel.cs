/*
 * View model for the big push button. It reads the chosen box's cost and counts from
 * curOpenBoxData, works out how many opens the player's coin balance covers, and pushes the scaled
 * totals to BlindBoxBigPushBtnUIView. Choosing the button runs RefreshBtn, which decides whether
 * the quick button shows and then calls SetIsQuickOpen. SetIsQuickOpen computes a multiplier and
 * passes it to RefreshBigPushCost. Deselecting hides the quick button and drops back to a single
 * open.
 */
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(BlindBoxBigPushBtnUIView))]
public class BlindBoxBigPushBtnUIViewModel : BlindBoxPushBtnUIViewModel<BlindBoxBigPushBtnUIView>
{
    /// <summary>
    /// Mirrored onto the view through SetQuickBntStatus once OnInite binds it.
    /// </summary>
    BindableProperty<bool> canShowQuickBtn = new BindableProperty<bool>(true);
    public override OpenBoxType OpenBoxType => OpenBoxType.Big;

    protected override void OnInite()
    {
        base.OnInite();
        canShowQuickBtn.AddEvent(mUIView.SetQuickBntStatus, -1, true);

        int cost = GanSiNiGeSB.DecrypToInt(curOpenBoxData.OpenCost, () =>
        {
            GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===SetOpenCostLab===" + curOpenBoxData.OpenCost);
        });
        mUIView.SetLabPushCost(cost);
    }

    protected override void OnChangeChooseStatus(bool onChoose)
    {
        base.OnChangeChooseStatus(onChoose);
        if (onChoose)
            RefreshBtn();
        else
        {
            // Deselecting hides the quick button, turns the tag off and resets every total to a
            // multiplier of 1.
            canShowQuickBtn.Value = false;
            SetIsQuickOpen(false);
        }
    }

    public void SetIsQuickOpen(bool isQuick)
    {
        int oneTimeCost = GanSiNiGeSB.DecrypToInt(curOpenBoxData.OpenCost);
        mUIView.ShowQuickOpenTag(isQuick);
        // Stays 1 for a normal open. Quick open raises it to the number of full costs the balance
        // covers.
        int multipluer = 1;
        if (isQuick)
        {
            string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            void SetPlayerZuoBi()
            {
                Debug.Log("作弊了:修改supercoin");
                string md5_Coin = FaLaoHuHang.JiaFaLao(String.Format("{0}{1}", 0, UserID));
                JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZhengHeBiMaoTai(md5_Coin, "JinxBlindBoxShopBoxPage", "SetIsQuickOpenZuoBi", true);
                JinxHttpClien.SharedJinxHttpClien().SaveUserData();
                GameGate.sharedInstance.ShowYouCHEATme("XiuSuperCoinCount");
            }
            // The user id is stripped from the decoded coin string, so without it the method shows
            // Erro:108 and returns before RefreshBigPushCost, leaving the labels as they were.
            if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
                return;
            }
            try
            {
                // Example: a parsed balance of 250 with oneTimeCost 40 gives 6. A balance below
                // one cost gives 0, which Clamp raises to 1, and anything above 30 costs is capped
                // at 30.
                int mc = (int.Parse(FaLaoHuHang.JieFaLaoZi(UserHaveGameCoinCount).Replace(UserID, "")) / oneTimeCost);
                multipluer = Mathf.Clamp(mc, multipluer, 30);
            }
            catch (Exception)
            {
                // Any exception while parsing or dividing runs SetPlayerZuoBi, and the multiplier
                // stays 1.
                SetPlayerZuoBi();
            }
        }
        RefreshBigPushCost(multipluer);
    }

    void RefreshBigPushCost(int multipluer)
    {
        // Lower bound, so the labels never show zero or negative totals. With multiplier 6, cost
        // 40 and 3 boxes, the labels read 240 and 18.
        if (multipluer < 1)
            multipluer = 1;
        int oneTimeCost = GanSiNiGeSB.DecrypToInt(curOpenBoxData.OpenCost);
        int boxCnt = GanSiNiGeSB.DecrypToInt(curOpenBoxData.BoxCount);
        int boxCntExtra = GanSiNiGeSB.DecrypToInt(curOpenBoxData.SpecialBoxCount);
        mUIView.SetQuickPushCost(oneTimeCost * multipluer);
        mUIView.SetLabGetBoxCount(boxCnt * multipluer);
        mUIView.SetExtraABoxCount(boxCntExtra * multipluer);
    }

    public override void RefreshBtn()
    {
        int cost = GanSiNiGeSB.DecrypToInt(curOpenBoxData.OpenCost);
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
            return;
        }
        int cnt = int.Parse(FaLaoHuHang.JieFaLaoZi(UserHaveGameCoinCount).Replace(UserID, ""));
        // The quick button appears only when the balance covers at least two opens: 80 coins at
        // cost 40 gives 2 and shows it, while 79 gives 1 and hides it.
        canShowQuickBtn.Value = (cnt / cost) >= 2;
        // The static flag on JinxBlindBoxShopBoxPage decides whether a multiplier above 1 is
        // computed.
        SetIsQuickOpen(JinxBlindBoxShopBoxPage.isOpenQuick);
    }

    public void OnBuyGameCoinSuccess()
    {
        // Deselected buttons are skipped here. They refresh through OnChangeChooseStatus when
        // chosen again.
        if (mOnChoose.Value)
            RefreshBtn();
    }
}
