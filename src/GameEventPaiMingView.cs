/*
 * Shows the player's event rank as two avatar slots (the player and an opponent) with rank labels,
 * a best-rank label and a tip for the top places, on a slider view that hides in fever. New rank
 * data arrives through ChangePaiMingUIInfo, which runs a timed sequence: the rank-up tip shows for
 * one second, the new avatars and labels are applied, and the top-place tip is shown for ranks
 * below 3. Another second passes before the next update is accepted, and data arriving meanwhile
 * is dropped, not queued. ChangePaiMingNoInterNet fills the same widgets with placeholder text.
 */
using BrireRel;
using UnityEngine;
using System.Collections;


/// <summary>
/// One avatar slot: an avatar widget plus a rank label. GameEventPaiMingView uses one for the
/// player and one for the opponent.
/// </summary>
public class GameEventPaiMingItemView : ViewBase
{


    #region 挂载脚本使用

    [SerializeField]
    private UserIconUIViewModel UserIconUi;
    [SerializeField]
    private UILabel labMingCi;

    /// <summary>
    /// 按图标名设置该图标
    /// </summary>
    /// <param name="iconName"></param>
    public void SetUserIcon(string iconName)
    {
        UserIconUi.SetUserIcon(iconName, false, LayerEnum.Default);
    }


    public void SetYueKaStatus(YueKaState state)
    {
        UserIconUi.SetYueKaStatus(state, false, LayerEnum.NGUI);
    }

    public void SetLabMingCi(string mingCiText)
    {
        labMingCi.SetTextEx(mingCiText);
    }
    #endregion
}

/// <summary>
/// 活动排名
/// 活动名称
/// </summary>
public class GameEventPaiMingView : UISliderView
{
    /// <summary>
    /// The player's slot; it is hidden while the player is ranked first, and then only the opponent
    /// slot is updated.
    /// </summary>
    [SerializeField]

    private GameEventPaiMingItemView _viewSelfIcon;
    /// <summary>
    /// The opponent's slot, filled from the DuiShou fields of the rank data, or offline from the
    /// given placeholder icon.
    /// </summary>
    [SerializeField]
    private GameEventPaiMingItemView _viewDuiShou;

    [SerializeField]
    private GameEventQianSanTipsView _viewQianSanTips;

    [SerializeField] private GameObject _gobjMingCiTiShengTips;

    [SerializeField]
    private UILabel _labjBestMingciTips;

    /// <summary>
    /// Cached yield instructions. The one-second wait is used twice per rank update, before and
    /// after the new UI is applied.
    /// </summary>
    private WaitForSeconds CloseMingCiUpTime = new WaitForSeconds(1);
    private WaitForSeconds CloseQianSanWaitTime = new WaitForSeconds(2.5f);



    /// <summary>
    /// Handle of the latest rank-update sequence. CanChangePaiMing is false from its first step
    /// until its last.
    /// </summary>
    private Coroutine MingCiUpXieCheng;
    private bool CanChangePaiMing = true;
    /// <summary>
    /// The best rank uses the same ordinal text as the avatars, e.g. 2 becomes "2nd".
    /// </summary>
    public void SetUIBestMingCiTips(int bestMingci)
    {
        _labjBestMingciTips.SetTextEx(ChangeRanktoString(bestMingci));
    }

    /// <summary>
    /// //更改进度条和头像为活动获取数据
    /// </summary>
    public void ChangePaiMingUIInfo(PaiMingShowInfoData paiMingInfoData)
    {
        // The flag decides, not the handle: while a sequence runs the new data is dropped.
        // StopCoroutine here therefore only ever meets a handle whose sequence has already ended.
        if (CanChangePaiMing)
        {
            if (MingCiUpXieCheng != null)
            {
                StopCoroutine(MingCiUpXieCheng);
            }
            MingCiUpXieCheng = StartCoroutine(DelayCloseMingCiTiShiShowNewPaiMing(paiMingInfoData));
        }
    }

    /// <summary>
    /// 协程改为更改进度条和头像
    /// </summary>
    /// <param name="paiMingInfoData"></param>
    /// <returns></returns>
    private IEnumerator DelayCloseMingCiTiShiShowNewPaiMing(PaiMingShowInfoData paiMingInfoData)
    {
        CanChangePaiMing = false;
        _gobjMingCiTiShengTips.SetActive(true);
        yield return CloseMingCiUpTime;
        _gobjMingCiTiShengTips.SetActive(false);
        // 关掉提示之后做更改UI头像
        SetMingCiUIInfo(paiMingInfoData);
        //当前最新排名小于3 则需要显示 排名提升
        if (paiMingInfoData.SelfPaiMing < 3)
        {
            ShowQianSanTipsViewAutoClose(ChangeRanktoString(paiMingInfoData.SelfPaiMing));
        }

        // Holding the lock for a second after the UI changes keeps consecutive rank changes at
        // least two seconds apart.
        yield return CloseMingCiUpTime;
        CanChangePaiMing = true;
    }

    /// <summary>
    /// 1代表第一名
    /// </summary>
    /// <param name="paiMingInfoData"></param>
    private void SetMingCiUIInfo(PaiMingShowInfoData paiMingInfoData)
    {

        //因为数据传输没弄好 所以先做个防止没网球界面有第一名时候改变不了的防止错误

        if (paiMingInfoData.SelfPaiMing == 1)
        {
            // At rank 1 only the opponent's icon and rank are set and the player's slot is hidden.
            // Otherwise both slots are filled and shown, and SetSliderValueByTween(0f, 0.5f) runs,
            // only in this branch.
            SetDuiShouICON(paiMingInfoData.DuiShouICONName, paiMingInfoData.DuiShouYueKaId);
            SetDuiShouMingci(ChangeRanktoString(paiMingInfoData.DuiShouPaiMing));
            _viewSelfIcon.DoHide();
        }
        else
        {
            SetDuiShouICON(paiMingInfoData.DuiShouICONName, paiMingInfoData.DuiShouYueKaId);
            SetSelfMingci(ChangeRanktoString(paiMingInfoData.SelfPaiMing));
            SetDuiShouMingci(ChangeRanktoString(paiMingInfoData.DuiShouPaiMing));
            _viewSelfIcon.DoShow();
            _viewDuiShou.DoShow();
            SetSliderValueByTween(0f, 0.5f);
        }
    }




    public void SetSelfICON(string iconName, YueKaState state)
    {
        _viewSelfIcon.SetUserIcon(iconName);
        _viewSelfIcon.SetYueKaStatus(state);
    }

    private void SetDuiShouICON(string iconName, string yueKaId)
    {
        _viewDuiShou.SetUserIcon(iconName);

        // The YueKa state is looked up by an id that QiaoGeNiuBi.BoJiBan derives from the card id
        // joined with the string from GetConfigMiYao. When no config matches, the state falls back
        // to (YueKaState)0.
        var miYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
        var uid = QiaoGeNiuBi.BoJiBan(yueKaId + miYao);
        var config = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(uid);

        var VicState = config == null ? 0 : (int)config.State;
        var state = (YueKaState)VicState;
        _viewDuiShou.SetYueKaStatus(state);
    }


    private void SetSelfMingci(string mingCiText)
    {
        _viewSelfIcon.SetLabMingCi(mingCiText);
    }

    private void SetDuiShouMingci(string Mingci)
    {
        _viewDuiShou.SetLabMingCi(Mingci);
    }
    private void ShowQianSanTipsViewAutoClose(string mingCi)
    {
        _viewQianSanTips.SetQianSanLab(mingCi);
        _viewQianSanTips.DoShow();
        //延时关掉
        StopCoroutine("DelayCloseQianSan");
        StartCoroutine("DelayCloseQianSan");
    }

    private IEnumerator DelayCloseQianSan()
    {
        yield return CloseQianSanWaitTime;
        _viewQianSanTips.DoHide();
    }


    public void ChangePaiMingNoInterNet(string NoInterNetTouXiangName)
    {
        // Offline placeholders: the opponent slot gets the given icon and an empty card id, the
        // labels get fixed text, and the slider is set to 0 directly, without the tween.
        SetDuiShouICON(NoInterNetTouXiangName, "");
        SetSelfMingci("No Network");
        SetDuiShouMingci("- -");
        SetBestMingCiTips("- -");
        SetSlider(0);
    }

    private void SetBestMingCiTips(string bestMingci)
    {
        _labjBestMingciTips.SetTextEx(bestMingci);
    }

    /// <summary>
    /// Ordinal text: 1 gives "1st", 2 "2nd", 3 "3rd" and 4 "4th". Any value of 50 or more gets a
    /// plus, so 73 gives "73th+". 0 falls to the plain form "0th".
    /// </summary>
    private string ChangeRanktoString(int a)
    {
        if (a == 1)
        {
            return $"{a}st";
        }

        if (a == 2)
        {
            return $"{a}nd";
        }

        if (a == 3)
        {
            return $"{a}rd";
        }

        if (a >= 50)
        {
            return $"{a}th+";
        }

        return $"{a}th";
    }

    /// <summary>
    /// 切换樱花模式和普通模式只是切换活动显示
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetSaishiPaiMingUIState(bool isInfever)
    {
        if (isInfever)
        {
            DoHide();
        }
        else
        {
            DoShow();
        }
    }


    /// <summary>
    /// Shows or hides the top-place tip with no timer of its own; a DelayCloseQianSan still pending
    /// from an earlier tip will still hide a tip shown here.
    /// </summary>
    public void ShowQianSan(bool isShow)
    {
        if (isShow)
        {
            _viewQianSanTips.DoShow();
        }
        else
        {
            _viewQianSanTips.DoHide();
        }
    }
}
