/*
 * Fills a ranking panel. On init it sets the player's own icon together with a YueKa state. On
 * each auto refresh it shows either ranking data with a progress slider, or, when offline or when
 * there is no data, a fallback icon; both paths show the current round score.
 */
using UnityEngine;
using System;
using BrireRel;

[RequireComponent(typeof(RebirthPauseWindowEventPaiMingView))]
public class RebirthPauseWindowEventPaiMingViewModel : ViewModeBase<RebirthPauseWindowEventPaiMingView>
{
    /// <summary>
    /// These properties query the service factory again on every access.
    /// </summary>
    string UserSelfICONSprName => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfIConName();
    UserIcon MoRenICON => JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICONData(0);
    int GetYourcount()
    {
        return  Player.sharedPlayer().ingamedatamanager.GetCurrentRoundScore();
    }

    protected override void OnInite()
    {
        // The state stays None unless every check below passes. Any exception thrown during the
        // lookup also leaves it at None, so the icon is still set afterwards.
        YueKaState curState = YueKaState.None;
        try
        {
            string TempYiGouMaiYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if(!string.IsNullOrEmpty(TempYiGouMaiYueKaId))
            {
                string YueKaIdMiYao= JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                // For example, a processed id of "a_b_753" splits into ["a", "b", "753"].
                string[] ids = TempYiGouMaiYueKaId.LianHuaQingWenstr().Replace(YueKaIdMiYao, "").Split("_");
                // The config is looked up only when the last part parses to 753. Its key is the
                // first two parts joined by "_" with the config MiYao appended, passed through
                // BoJiBan.
                if (ids[ids.Length - 1].Parse() == 753)
                {
                    string miyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    curState = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig((ids[0] + "_" + ids[1] + miyao).BoJiBan()).State;
                }
            }
        }
        catch (Exception e)
        {
            curState = YueKaState.None;
        }
        mUIView.SetSelfICON(UserSelfICONSprName, curState);
    }
    protected override void OnRest()
    {

    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        EventPaiMingJinDuShowInfo paiMingInfoData = GameBattleManager.instance.GetCurPaiMingShowInfoData();
        // Having no network or a null ranking entry both take the default-icon path.
        if (Application.internetReachability == NetworkReachability.NotReachable || paiMingInfoData == null)
        {
            var moren = MoRenICON;
            GoodsInfo goodsInfo = GoodsConfigService.ShareSingleTon.GetGoodsInfo(moren.UniqueId);
            mUIView.ChangePaiMingNoInterNet(goodsInfo.spriteName,GetYourcount());
        }
        else
        {
            mUIView.SetMingCiUIInfo(paiMingInfoData, GetYourcount());
            mUIView.SetSlider(paiMingInfoData.CurJinDuValue);
        }

    }
}
