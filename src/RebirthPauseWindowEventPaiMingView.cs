/*
 * Fills a ranking panel (a self icon view, a DuiShou icon view and two score labels) from either
 * an EventPaiMingJinDuShowInfo or a no-network fallback. SetMingCiUIInfo and
 * ChangePaiMingNoInterNet are the entry points and both go through the private setters. Rank text
 * comes from ChangeRanktoString, and the DuiShou YueKa state comes from the shared
 * YueKaDataManager. Neither entry point sets the self icon, so the caller sets it through
 * SetSelfICON.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireRel;
using DG.Tweening;

public class RebirthPauseWindowEventPaiMingView : UISliderView
{
    [SerializeField] private GameEventPaiMingItemView _viewSelfIcon;
    [SerializeField] private GameEventPaiMingItemView _viewDuiShou;

    [SerializeField] private UILabel _labSeflScore;
    [SerializeField] private UILabel _labDuiShouScore;
    /// <summary>
    /// Fetched from the factory on every access rather than cached.
    /// </summary>
    YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();
    public void SetMingCiUIInfo(EventPaiMingJinDuShowInfo paiMingInfoData,int SelfScore)
    {
        // At rank 1 the self view is hidden and the DuiShou score label shows SelfScore. The self
        // rank and self score labels are left as they were, and _viewDuiShou is not shown in this
        // branch.
        if (paiMingInfoData.SelfPaiMing == 1)
        {
            SetDuiShouICON(paiMingInfoData.DuiShouICONName,paiMingInfoData.DuiShouYueKaId);
            SetDuiShouMingci(ChangeRanktoString(paiMingInfoData.DuiShouPaiMing));
            SetDuiShouScore(SelfScore.ToString());
            _viewSelfIcon.DoHide();
        }
        else
        {
            SetDuiShouICON(paiMingInfoData.DuiShouICONName, paiMingInfoData.DuiShouYueKaId);
            SetSelfMingci(ChangeRanktoString(paiMingInfoData.SelfPaiMing));
            SetDuiShouMingci(ChangeRanktoString(paiMingInfoData.DuiShouPaiMing));
            SetDuiShouScore(paiMingInfoData.NextDuiShouScore.ToString());
            SetSelfScore(SelfScore.ToString());
            _viewSelfIcon.DoShow();
            _viewDuiShou.DoShow();
        }
    }

    public void ChangePaiMingNoInterNet(string NoInterNetTouXiangName,int SelfScore)
    {
        SetDuiShouICON(NoInterNetTouXiangName, "");
        SetSelfMingci("No Network");
        SetDuiShouMingci("- -");
        SetSelfScore(SelfScore.ToString());
        SetDuiShouScore("- -");
        // Resets the slider to 0 but leaves the visibility of both icon views unchanged.
        SetSlider(0f);
    }

    public void SetSelfScore(string CurScore)
    {
        _labSeflScore.SetTextEx(CurScore);
    }
    public void SetDuiShouScore(string duiShouScore)
    {
        _labDuiShouScore.SetTextEx(duiShouScore);
    }
    public void SetSelfICON(string iconName, YueKaState state)
    {
        _viewSelfIcon.SetUserIcon(iconName);
        _viewSelfIcon.SetYueKaStatus(state);
    }
    void SetDuiShouICON(string iconName,string yueKaId)
    {
        _viewDuiShou.SetUserIcon(iconName);
        string miyao = yueKaManager.GetConfigMiYao();
        // The config key is yueKaId joined with the manager's MiYao and passed through BoJiBan. If
        // no config matches, the state falls back to YueKaState.None.
        YueKaConfig tmpConfig = yueKaManager.GetYueKaConfig((yueKaId + miyao).BoJiBan());
        _viewDuiShou.SetYueKaStatus(tmpConfig != null ? tmpConfig.State : YueKaState.None);
    }
    void SetSelfMingci(string mingCiText)
    {
        _viewSelfIcon.SetLabMingCi(mingCiText);
    }

    void SetDuiShouMingci(string Mingci)
    {
        _viewDuiShou.SetLabMingCi(Mingci);
    }
    /// <summary>
    /// Only 1, 2 and 3 get special suffixes; for example, 12 gives "12th" and 50 gives "50th+".
    /// </summary>
    string ChangeRanktoString(int rank)
    {
        if (rank == 1)
        {
            return string.Format("{0}st", rank);
        }
        else if (rank == 2)
        {
            return string.Format("{0}nd", rank);
        }
        else if (rank == 3)
        {
            return string.Format("{0}rd", rank);
        }
        else if (rank >= 50)
        {
            return string.Format("{0}th+", rank);
        }
        else
        {
            return string.Format("{0}th", rank);
        }
    }
}
