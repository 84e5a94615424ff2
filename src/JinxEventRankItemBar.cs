/*
 * Drives one row of an event ranking list. Callers push rank, name, result, gender, avatar and
 * card status into the row's NGUI widgets through separate setters, and register click callbacks
 * that OnClick fires later. SetSprMingCiICON, SetMingCiLab and SetPlayerResult all read the same
 * order value, so callers should pass it consistently. The stored result, isSelf and the delegates
 * stay on the row between refreshes, so a reused row keeps its last callbacks unless a setter
 * overwrites or clears them.
 */
using System;
using ArabicSupport;
using LitJson;
using BrireRel;
using UnityEngine;

public class JinxEventRankItemBar : ItemBar
{
    [SerializeField] private UISprite SprRankType;

    [SerializeField] private UISprite SprQianSanBiaoZhi;
    [SerializeField] private GameObject SprSelfItemBiaoShi;
    [SerializeField] private UILabel LabMingCi;
    [SerializeField] private UILabel LabPlayerResult;
    [SerializeField] private UILabel LabSelfItemBiaoShi;
    [SerializeField] private UISprite SprPlayerJinxGender;

    [SerializeField] private GameObject FixName;
    [SerializeField] private UserIconUIViewModel UserIconUi;
    [SerializeField] private NickNameItemUIViewModel NickNameVM;
    [SerializeField] private JinxRankItemCopyNickName CopyTool;

    /// <summary>
    /// These are captured by the click setters and passed back by OnClick; isSelf is written by
    /// both the EventResult and the JINXRankItemInfo setters, so whichever ran last decides its
    /// value.
    /// </summary>
    private EventResult PlayerResult;
    private bool isSelf;
    private Action SimpclickItemFunc;
    private Action<EventResult, bool> clickItemFunc;
    private Action<JINXRankItemInfo, bool> clickNomalItemFunc;
    private JINXRankItemInfo PlayerNomalResult;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    private YueKaDataManager yueKaManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); }
    }

    public void SetSprMingCiICON(int order)
    {
        // The number label shows only after third place; ranks 1, 2 and 3 tint the marker sprite
        // instead, and any other order, including 0 or -1, leaves the tint as it was.
        LabMingCi.gameObject.SetActive(order > 3);
        if (order == 1)
        {
            SprQianSanBiaoZhi.color = new Color32(255, 207, 69, 255);
        }
        else if (order == 2)
        {
            SprQianSanBiaoZhi.color = new Color32(255, 255, 255, 255);
        }
        else if (order == 3)
        {
            SprQianSanBiaoZhi.color = new Color32(255, 167, 128, 255);
        }
    }

    public void SetPlayerHeadIconSpr(string _IconName)
    {
        UserIconUi.SetUserIcon(_IconName, false);
    }

    public void SetSprPlayerJinxGenderSpr(JinxGender PlayerJinxGender)
    {
        if (SprPlayerJinxGender == null)
        {
            // When the serialized reference is unset, this falls back to the UISprite on the child
            // at index 6; if that child has none, the next check skips the update.
            SprPlayerJinxGender = transform.GetChild(6).gameObject.GetComponent<UISprite>();
        }

        if (SprPlayerJinxGender != null)
        {
            SprPlayerJinxGender.spriteName =
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                    .GetGenderIconName(PlayerJinxGender);
            // The color is looked up from the sprite name assigned just above, so these two
            // assignments must stay in this order.
            SprPlayerJinxGender.color = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetGenderIconColor(SprPlayerJinxGender.spriteName);
        }
    }

    public void SetIsOwnYueKa(string yueKaId)
    {
        var miYao = yueKaManager.GetConfigMiYao();
        // The lookup key is the card id joined with the configured value and passed through
        // QiaoGeNiuBi.BoJiBan; a null result resets both the nickname and the icon to
        // YueKaState.None.
        var result = yueKaManager.GetYueKaConfig(QiaoGeNiuBi.BoJiBan(yueKaId + miYao));
        if (result != null)
        {
            NickNameVM.SetYueKaStatus(result.State);
            UserIconUi.SetYueKaStatus(result.State, true, LayerEnum.NGUI);
        }
        else
        {
            NickNameVM.SetYueKaStatus(YueKaState.None);
            UserIconUi.SetYueKaStatus(YueKaState.None, false, LayerEnum.NGUI);
        }
    }

    public void SetSelfInfoShow(bool _isshow)
    {
        // Either marker may be unassigned and is then skipped.
        if (LabSelfItemBiaoShi != null)
        {
            LabSelfItemBiaoShi.gameObject.SetActive(_isshow);
        }

        if (SprSelfItemBiaoShi != null)
        {
            SprSelfItemBiaoShi.SetActive(_isshow);
        }
    }
    
    public void SetEventRankItemBg(bool _isself, bool _isWatchDog = false)
    {
        // All three branches use the same sprite and differ only in tint; _isself is checked
        // first, so it wins over _isWatchDog.
        if (_isself)
        {
            var bgColor = Color.black;
            SetItemBg("Player_white_point", bgColor);
        }
        else
        {
            if (_isWatchDog)
            {
                var color = new Color32(255, 0, 106, 107);
                SetItemBg("Player_white_point", color);
            }
            else
            {
                var bgColor = new Color32(63, 63, 63, 70);
                SetItemBg("Player_white_point", bgColor);
            }
        }
    }

    public void SetRankTypeSpr(string _RankTypeName)
    {
        SprRankType.SetSpriteNameEx(_RankTypeName);
    }

    public void SetMingCiLab(int order)
    {
        string mingCi;
        // For example, 0 or -1 gives the localized play-the-event tip, 742 gives "500+", 42 gives
        // "42", and -5 falls through to "-5".
        if (order == -1 || order == 0)
        {
            mingCi = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("Event_EventDetailPage_NeedPlayEvent_Tips");
        }
        else if (order >= 500)
        {
            mingCi = "500+";
        }
        else
        {
            mingCi = order.ToString();
        }

        LabMingCi.SetTextEx(mingCi);
    }

    public void SetPlayerName(string _Name, int _order, bool _isWatchDog = false)
    {
        if (_isWatchDog)
        {
            _Name = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("WatchDogName");
        }
        else
        {
            if (ArabicCharChecker.IsArabicText(_Name))
            {
                _Name = ArabicFixer.Fix(_Name);
            }
        }

        // A null or empty name, or a null localized watch-dog name, is replaced by the fixed
        // placeholder string.
        NickNameVM.SetNickName(string.IsNullOrEmpty(_Name) ? "11secret11" : _Name);
    }

    public void SetPlayerResult(string _result, int _order, bool _isWatchDog = false)
    {
        LabPlayerResult.SetTextEx(_result);
        // With order 2 and no watch dog, both operands are false and the text gets the warm tint;
        // order 4 or a watch dog gives white.
        LabPlayerResult.SetColorEx(_order > 3 | _isWatchDog ? Color.white : new Color(1, 0.92156863f, 0.6392157f));
    }


    public void SetShowQianSanBiaoZhi(bool _isshow)
    {
        SprQianSanBiaoZhi.SetActiveEx(_isshow);
    }

    public void SetClickRankItemFunc(EventResult _PlayerResult, bool _isSelf,
        Action<EventResult, bool> _clickItemFunc)
    {
        PlayerResult = _PlayerResult;
        isSelf = _isSelf;
        clickItemFunc = _clickItemFunc;
        // This clears the parameterless callback so the row does not also fire a watch-dog
        // handler; clickNomalItemFunc is left unchanged.
        SimpclickItemFunc = null;
    }

    public void SetClickRankWatchDogItemFunc(Action _clickItemFunc)
    {
        SimpclickItemFunc = _clickItemFunc;
        // Only clickItemFunc is cleared here; any clickNomalItemFunc set earlier stays in place.
        clickItemFunc = null;
    }

    public void SetClickNomalRankItemFunc(JINXRankItemInfo _PlayerResult, bool _isSelf,
        Action<JINXRankItemInfo, bool> _clickItemFunc)
    {
        PlayerNomalResult = _PlayerResult;
        isSelf = _isSelf;
        clickNomalItemFunc = _clickItemFunc;
    }

    public override sealed void OnClick()
    {
        // Every non-null callback fires in this order, so a row can run more than one if several
        // setters ran without clearing each other.
        clickItemFunc?.Invoke(PlayerResult, isSelf);
        clickNomalItemFunc?.Invoke(PlayerNomalResult, isSelf);
        SimpclickItemFunc?.Invoke();
    }

    public void SetFixNameShow(bool needShow)
    {
        FixName.SetActiveEx(needShow);
    }

    public void ClickNameDo()
    {
        // The result of the sign-in service's CanSigUp check is passed straight to the popup.
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName(JinxServiceFactory.SharedJinxServiceFactory()
            .GetJinxSignInService().CanSigUp());
    }

    public void CheckNeedCloseCopyBtnOnRefreshBarItem()
    {
        // This forwards the refresh check to the copy-name helper.
        CopyTool.CheckNeedCloseCopyBtnOnRefreshBarItem();
    }
}
