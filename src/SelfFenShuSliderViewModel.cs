/*
 * Fills SelfFenShuSliderView from game state: the current round score, its ratio to the historical
 * max score, the player's icon name, and a YueKa state taken from the purchased YueKa code. The
 * service properties look up the shared factories on each access instead of caching them, and the
 * view clamps the ratio.
 */
using DG.Tweening;
using System;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SelfFenShuSliderView))]
public class SelfFenShuSliderViewModel : ViewModeBase<SelfFenShuSliderView>
{
    private Player curPlay => Player.sharedPlayer();
    private GameStatisticsService CurGameStaticService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    private string UserSelfICONSprName => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfIConName();
    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
    protected override void OnInite()
    {
    }
    protected override void OnRest()
    {
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        var curCount = curPlay.ingamedatamanager.GetCurrentRoundScore();
        var curHistoryCount =CurGameStaticService.GetHistoryMaxScore()*1f;
        // With a max of 0, this gives Infinity for a positive score or NaN for 0, which
        // SetCurSliderJinDu turns into 1 and 0.01. Example: 450 of 900 gives 0.5.
        var curPro = (curCount * 1f )/ curHistoryCount;
        mUIView.SetCurFenShuLab(curCount);
        mUIView.SetCurSliderJinDu(curPro);
        // The state stays None unless every step below succeeds.
        YueKaState curyuekaState = YueKaState.None;
        try
        {
            var curCode = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(curCode))
            {
                var curMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                // The code is passed through MileZaNiuBi.LianHuaQingWenstr, the value from
                // GetCurYiGouMaiYueKaIdMiYao is removed, and the rest is split on underscores.
                var curarrystr = MileZaNiuBi.LianHuaQingWenstr(curCode).Replace(curMiYao, "").Split('_');
                // Only a last segment equal to this constant selects a config; otherwise the state
                // stays None.
                if (IntTool.Parse(curarrystr[curarrystr.Length - 1]) == 753)
                {
                    var curPayConfig = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    // The lookup key is the first two segments joined by an underscore, plus
                    // GetConfigMiYao's value, all passed through MileZaNiuBi.BoJiBan.
                    curyuekaState = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(MileZaNiuBi.BoJiBan(curarrystr[0] + "_" + curarrystr[1] + curPayConfig)).State;
                }
            }

        }
        catch (Exception)
        {
            // Any exception from lookup, parsing or indexing falls back to None, so the icon is
            // still set below.
            curyuekaState = YueKaState.None;
        }
        mUIView.SetSelfICON(UserSelfICONSprName,curyuekaState);
    }
}
