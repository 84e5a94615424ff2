/*
 * A sale item that adds a second buy button and chooses which button to show from ownership,
 * window mode, cost type and whether the player has paid real money. Showing one button also hides
 * or shows the second one, and clicking the second button runs a stored action once, falling back
 * to a localized tip popup.
 */
using System;
using Bridge;
using UnityEngine;
using BrireRel;

public class JinxMarketZombieSaleItem : JinxMarketSaleItem
{
    [SerializeField] private GameObject GobjClickBth2;

    private Action Bth2FuncTion;

    public override void RefreshBuyButton()
    {
        bool IsGot = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
            .GetMarketSaleisOwn(CurMarketLibaoData.SaleID);
        // Owned takes precedence. For example, an unowned free item in window mode for a player
        // who never paid picks GobjClickBth2; once it is owned, GobjGotBth wins.
        GameObject curNeedBth = GobjClickBth;
        if (IsGot == true)
        {
            curNeedBth = GobjGotBth;
        }
        else if (iSWindwosMode == true && CurMarketLibaoData.costType == "free" &&
                 JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                     .GetPlayerIsPayRealMoney() == false)
        {
            curNeedBth = GobjClickBth2;
        }

        ShowButton(curNeedBth);
    }

    public override void SetClickBth2FuncTion(Action _Bth2FuncTion = null)
    {
        if (_Bth2FuncTion != null)
        {
            Bth2FuncTion = _Bth2FuncTion;
            // A null argument keeps any earlier action, and the second button is forced on only
            // for players who have not paid.
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney() ==
                false)
            {
                ShowButton(GobjClickBth2);
            }
        }
    }


    protected override void ShowButton(GameObject NeedShowBtn)
    {
        base.ShowButton(NeedShowBtn);
        // Active only when it is the button being shown, so switching to another button hides it.
        GobjClickBth2.SetActiveEx(GobjClickBth2.Equals(NeedShowBtn));
    }

    private void ClickBth2()
    {
        if (Bth2FuncTion != null)
        {
            Bth2FuncTion.Invoke();
            // Cleared so the action fires once; the next click shows the tip popup instead.
            Bth2FuncTion = null;
        }
        else
        {
            string NeedTips =
                JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                    .GetLanguage("Equipement_UnlockTypeTips_UnknowMission");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(NeedTips);
        }
    }
}
