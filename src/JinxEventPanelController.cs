/*
 * Drives one event card: callers pass a JinxEventInfo to the public Set* methods, and these ask
 * the shared JinxEventService whether the player's progress for the event's condition type has
 * reached event_type_count. That one answer decides the lock overlays, the condition icon and
 * label, the grey or white tint, the unlock icon and the background colour. ClickToEventDetailPage
 * forwards the stored event id and the yesterday flag to the callback given to
 * SetClickToEventDetailPageCallBack, so the callback and SetIsYestodayEvent must be set before it
 * runs. SetNeedShowUnlockTeXiao runs a one-second coroutine that plays the unlock effect and
 * sounds, restores the new/lock state and reports to the service that the effect was seen.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System;
using BrireRel;
public class JinxEventPanelController : MonoBehaviour
{
    /// <summary>
    /// Stored by SetClickToEventDetailPageCallBack and invoked without a null check, so it must be
    /// registered before ClickToEventDetailPage runs.
    /// </summary>
    private Action<int,bool> ClickToEventDetailPageCallBack;
    /// <summary>
    /// Event id handed to the callback and exposed through EventInfoid; it stays 0 until a callback
    /// is registered.
    /// </summary>
    private int CallBackjinxEventInfoid;

    [SerializeField] private UISprite SprbaseBoard;
    [SerializeField] private UISprite SprEventPanelTiaojianICON;
    [SerializeField] private UISprite SprWeaponIcon;
    [SerializeField] private UISprite SprYuRenIcon;
    [SerializeField] private UISprite SprDarkIcon;
    [SerializeField] private UISprite SprShaoNvIcon;
    [SerializeField] private UISprite SprAtkIcon;
    [SerializeField] private UISprite bgWhite;
    [SerializeField] private GameObject GobjNew;
    [SerializeField] private GameObject GobjLock;
    [SerializeField] private GameObject GobjTiaoJianLock;
    [SerializeField] private GameObject GobjTiaoJianUnlock;
    [SerializeField] private GameObject GobjAtkInfo;
    [SerializeField] private GameObject GobjUnlockTeXiao;
    [SerializeField] private GameObject GobjShineBG;
    [SerializeField] private UILabel LabEventPanelTiaojian;
    [SerializeField] private UILabel LabAtk;
    [SerializeField] private UILabel LabPrizze;
    [SerializeField] private UILabel LabEventname;
    [SerializeField] private UILabel LabEventPanelTiaojianCount;
    [SerializeField] private GameObject GobjGuidePoint;
    /// <summary>
    /// Text form of the registered id, for example 901 gives "901".
    /// </summary>
    public string EventInfoid { get { return CallBackjinxEventInfoid.ToString(); } }
    /// <summary>
    /// Looked up from the shared factory on every access rather than kept in a field.
    /// </summary>
    private AudioService mAudioService { get { return JinxServiceFactory
                .SharedJinxServiceFactory()
                .GetAudioService(); } }
    
    
    void Start()
    {
        // The guide pointer stays hidden until ShowEventPanelGuide turns it on.
        GobjGuidePoint.SetActive(false);
    }
    private JinxEventService _jinxEventService { get {return JinxServiceFactory
                .SharedJinxServiceFactory()
                .GetJinxEventService(); } }
    /// <summary>
    /// True from ShowEventPanelGuide until the next ClickToEventDetailPage.
    /// </summary>
    private bool isInGuide;
    public void ShowEventPanelGuide()
    {
        GobjGuidePoint.SetActive(true);
        isInGuide = true;
    }
    /// <summary>
    /// Sent as the second callback argument; only SetIsYestodayEvent changes it, and it is false by
    /// default.
    /// </summary>
    private bool IsYestoday;
    private void ClickToEventDetailPage()
    {
        // The callback runs first, so the guide pointer is hidden only after the callback returns
        // without throwing.
        ClickToEventDetailPageCallBack(CallBackjinxEventInfoid,IsYestoday);
        if (isInGuide)
        {
            GobjGuidePoint.SetActive(false);

            isInGuide = false;

        }
    }
    //给按钮添加监听器的回调函数
    public void SetClickToEventDetailPageCallBack(int m_CallBackID, Action<int,bool> m_CallBack)
    {
        CallBackjinxEventInfoid = m_CallBackID;
        ClickToEventDetailPageCallBack = m_CallBack;    
    }
    private void SetEventPanelTiaojianICON(JinxEventInfo m_JinxEventInfo)
    {
        // Converts the raw event_type to a JinxEventType; a type with no case below leaves the
        // previous sprite name in place, because the switch has no default.
        JinxEventType _curtiaojianicon = _jinxEventService.GetEventTypeName(m_JinxEventInfo.event_type);
        switch (_curtiaojianicon)
        {
            case JinxEventType.TRAVELED:
                SprEventPanelTiaojianICON.spriteName = "ingame_guoguan_tishi";
                break ;
            case JinxEventType.TOTALSCORE:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_Jiangbei_Big";
                break;
            case JinxEventType.MAXLEVEL:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_GIRL_big";
                break ;
            case JinxEventType.TOTALMULTIPLE:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_Jiacheng_big";
                break ;
            case JinxEventType.TOTALCOMBO:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_Renwu_Combo";
                break ;
            case JinxEventType.TOTALPERFECT:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_Renwu_Perfect";
                break ;
            case JinxEventType.WEAPONCOUNT:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_ARMS_Big";
                break ;
            case JinxEventType.EQUIPCOUNT:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_SUIT_big";
                break ;
            case JinxEventType.HAILCOUNT:
                SprEventPanelTiaojianICON.spriteName = "ingame_guoguan_tishi";
                break ;
            case JinxEventType.HEADICONCOUNT:
                SprEventPanelTiaojianICON.spriteName = "ingame_guoguan_tishi";
                break ;
            case JinxEventType.WEAPONMAXLEVEL:
                SprEventPanelTiaojianICON.spriteName = "Player_wuqi_pinjie_Zi";
                break ;
            case JinxEventType.HIGHESTSCORE:
                SprEventPanelTiaojianICON.spriteName = "Player_Icon_Jiangbei_Big";
                break;
            
        }
        

    }
    private void SetEventPanelTiaojianUiLable(JinxEventInfo m_JinxEventInfo)
    {
        int Event_Tiaojian_Count = m_JinxEventInfo.event_type_count;
        JinxEventType _CurEventType = _jinxEventService.GetEventTypeName(m_JinxEventInfo.event_type);
        // Builds a localization key from the enum name, for example TOTALSCORE gives
        // "Event_UnlockType_TOTALSCORE", and looks it up in the language table.
        string EventTiaojianIndex = "Event_UnlockType_" + _CurEventType.ToString();
        string Font = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(EventTiaojianIndex);
        LabEventPanelTiaojian.text = Font;
        // Shows the required amount from the event data, not the player's current progress.
        LabEventPanelTiaojianCount.text = Event_Tiaojian_Count.ToString();
        
    }

    public void SetEventPanelNameInfo(JinxEventInfo _curjinxEventInfo)
    {
        // The name is white only when the condition is met and the service status is not NONE, and
        // dark grey (100,100,100) otherwise. SetEventPanelbaseBoard and SetRewardAtkInfo repeat
        // the same rule, so a change here must be made in all three.
        var _curNameColor = CheckEventIsUnlock(_curjinxEventInfo) && _jinxEventService.GetEventStatus(_curjinxEventInfo)!=JinxEventStatus.NONE?
            new Color32(255, 255, 255, 255) : new Color32(100, 100, 100, 255);
        SetEventNameLabAndColor(_jinxEventService.GetEventName(_curjinxEventInfo),_curNameColor);
        SetPrizzeLabColor(_curNameColor);
        // Every name refresh also moves the unlock effect object to the guide layer.
        SetJiesuoGobjLayer();
    }

    private void SetEventNameLabAndColor(string EventName, Color32 namecolor)
    {
        this.LabEventname.SetTextEx(EventName, effectColor: namecolor);
    }

    public void SetPrizzeLabColor(Color32 namecolor)
    {
        this.LabPrizze.SetColorEx(namecolor);
    }

    public void SetEventPanelbaseBoard(JinxEventInfo _curjinxEventInfo)
    {
        // The board sprite is optional; if none is assigned, this method does nothing.
        if (SprbaseBoard!=null)
        {
            var _curColor = CheckEventIsUnlock(_curjinxEventInfo) && _jinxEventService.GetEventStatus(_curjinxEventInfo)!=JinxEventStatus.NONE?
                new Color32(255, 255, 255, 255) : new Color32(100, 100, 100, 255);
            // pic_name is used directly as a sprite name here; SetRewardAtkInfo reads the same
            // field as a reward id.
            SprbaseBoard.spriteName = _curjinxEventInfo.pic_name;
            SprbaseBoard.color = _curColor;
        }
    }

    public void SetEventPanelNew(bool isNew)
    {
        
        GobjNew.SetActiveEx(isNew);
        
    }

    private void SetEventPanelLockShow(bool isLock)
    {
        GobjLock.SetActiveEx(isLock);
    }
    private Coroutine ShowUnlockTeXiaoCoroutine;
    public void SetNeedShowUnlockTeXiao(bool NeedShow, JinxEventInfo _curjinxEventInfo)
    {
        // Nothing happens when no effect object is assigned. A new request stops an effect
        // coroutine that is still running before starting another, so two one-second timers never
        // overlap.
        if (GobjUnlockTeXiao!=null)
        {
            if (NeedShow)
            {
                if (ShowUnlockTeXiaoCoroutine!=null)
                {
                    StopCoroutine(ShowUnlockTeXiaoCoroutine);
                }
                ShowUnlockTeXiaoCoroutine = StartCoroutine(ShowUnlockTeXiao(_curjinxEventInfo));
            }
            else
            {
                GobjUnlockTeXiao.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Hides the New badge, then shows the lock, shine and effect and replays three sounds. After
    /// one second it hides the effect and lock, shows New only when the status is OPEN, and records
    /// that the effect was seen; the shine object is left active.
    /// </summary>
    IEnumerator ShowUnlockTeXiao(JinxEventInfo _curjinxEventInfo)
    {
        SetEventPanelNew(false);
        SetEventPanelLockShow(true);
        GobjShineBG.SetActive(true);
        GobjUnlockTeXiao.SetActive(true);
        // Each clip is stopped before it is played again.
        mAudioService.StopAudio("SFX_ICON_Unlock");
        mAudioService.PlaytAudio("SFX_ICON_Unlock");
        mAudioService.StopAudio("SFX_GetDiamond");
        mAudioService.PlaytAudio("SFX_GetDiamond");
        mAudioService.StopAudio("SFX_Attack1");
        mAudioService.PlaytAudio("SFX_Attack1");
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the rest of the sequence
        // does not run.
        yield return new WaitForSeconds(1f);
        GobjUnlockTeXiao.SetActive(false);
        SetEventPanelLockShow(false);
        SetEventPanelNew(_jinxEventService.GetEventStatus(_curjinxEventInfo)==JinxEventStatus.OPEN);
        // This runs only if the coroutine finishes; a stopped coroutine, whether replaced by a new
        // request or halted because the object was deactivated, never marks the effect as seen.
        _jinxEventService.SetIsSawUnlockTeXiao(_curjinxEventInfo.id);
        
    }
    public void SetTiaoJianInfo(JinxEventInfo _curjinxEventInfo)
    {
        // The unlock result is computed once and used both for the branch and for the two
        // condition objects; SetBgWhiteColor checks it again by itself.
        var IsUnlock = CheckEventIsUnlock(_curjinxEventInfo);
        if (IsUnlock)
        {
            // Unlocked cards show a reward icon chosen by id, while locked cards show the
            // condition icon, label and required count.
            SetTiaoJianUnlockIcon(_curjinxEventInfo.id);
            SetEventPanelLockShow(false);
        }
        else
        {
            SetEventPanelTiaojianICON(_curjinxEventInfo);
            SetEventPanelTiaojianUiLable(_curjinxEventInfo);
            SetEventPanelLockShow(true);
        }
        SetBgWhiteColor(_curjinxEventInfo);
        GobjTiaoJianLock.SetActive(!IsUnlock);
        GobjTiaoJianUnlock.SetActive(IsUnlock);
    }

    private void SetJiesuoGobjLayer()
    {
        // NGUITools.SetLayer applies this layer to the effect object and all of its children.
        int GuideObjLayer = 30;
        NGUITools.SetLayer(GobjUnlockTeXiao,GuideObjLayer);
    }
    private void SetTiaoJianUnlockIcon(int EventId)
    {
        // Ids 901, 902 and 903 each have their own sprite; any other id picks the weapon sprite's
        // image from the first character of its decimal form.
        if (EventId == 901)
        {
            ShowTiaoJianUnlockIcon(SprShaoNvIcon);
        }
        else if (EventId==902)
        {
            ShowTiaoJianUnlockIcon(SprYuRenIcon);
        }
        else if (EventId==903)
        {
            ShowTiaoJianUnlockIcon(SprDarkIcon);
        }
        else
        {
            // Leading digits 1 to 4 set the weapon sprite name, for example id 305 starts with
            // "3". Other leading characters, such as 5, 9 or a minus sign, keep the previous name
            // but still show the weapon sprite.
            switch (EventId.ToString().Substring(0, 1))
            {
                case "1":
                    SprWeaponIcon.spriteName = "Player_wuqi_pinjie_Lv";
                    break;
                case "2":
                    SprWeaponIcon.spriteName = "Player_wuqi_pinjie_Lan";
                    break;
                case "3":
                    SprWeaponIcon.spriteName = "Player_wuqi_pinjie_Zi";
                    break;
                case "4":
                    SprWeaponIcon.spriteName = "Player_wuqi_pinjie_Huang";
                    break;
            }
            ShowTiaoJianUnlockIcon(SprWeaponIcon);
        }

    }

    private void ShowTiaoJianUnlockIcon(UISprite NeedShowSpr)
    {
        // Exactly one of the four sprites ends up active, the one that Equals the argument; the
        // other three are hidden.
        SprWeaponIcon.gameObject.SetActive(SprWeaponIcon.Equals(NeedShowSpr));
        SprYuRenIcon.gameObject.SetActive(SprYuRenIcon.Equals(NeedShowSpr));
        SprDarkIcon.gameObject.SetActive(SprDarkIcon.Equals(NeedShowSpr));
        SprShaoNvIcon.gameObject.SetActive(SprShaoNvIcon.Equals(NeedShowSpr));

    }
    public void SetRewardAtkInfo(JinxEventInfo _curjinxEventInfo)
    {
        if (GobjAtkInfo!=null)
        {
            // pic_name doubles as the reward id: a leading 'w' or 'W' marks a weapon whose numeric
            // id follows, so "w1203" reads weapon 1203. int.Parse throws if the remainder is not a
            // number.
            string _RewardId = _curjinxEventInfo.pic_name;
            if(_RewardId.StartsWith("w") || _RewardId.StartsWith("W"))
            {
                var _curColor = CheckEventIsUnlock(_curjinxEventInfo) && _jinxEventService.GetEventStatus(_curjinxEventInfo)!=JinxEventStatus.NONE?
                    new Color32(255, 255, 255, 255) : new Color32(100, 100, 100, 255);
                ZuoLuoData rewardId =
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(_RewardId.Substring(1)));
                SetRewardATKIcon(rewardId,_curColor);
                SetRewardATKLab(rewardId,_curColor);
                GobjAtkInfo.SetActive(true);
                return;
            }
            // Any pic_name without the weapon prefix hides the attack info.
            GobjAtkInfo.SetActive(false);
        }
    }

    private void SetRewardATKIcon(ZuoLuoData RewardWeapon, Color32 IconColor)
    {
        if (SprAtkIcon!=null)
        {
            // Grades C through SS each map to one sprite; any other grade keeps the old sprite
            // name but still gets the tint.
            switch (RewardWeapon.PinJie)
            {
                case ItemPinJie.C:
                    SprAtkIcon.spriteName = "Player_wuqi_pinjie_Bai";
                    break;
                case ItemPinJie.B:
                    SprAtkIcon.spriteName = "Player_wuqi_pinjie_Lv";
                    break;
                case ItemPinJie.A:
                    SprAtkIcon.spriteName = "Player_wuqi_pinjie_Lan";
                    break;
                case ItemPinJie.S:
                    SprAtkIcon.spriteName = "Player_wuqi_pinjie_Zi";
                    break;
                case ItemPinJie.SS:
                    SprAtkIcon.spriteName = "Player_wuqi_pinjie_Huang";
                    break;
            }

            SprAtkIcon.color = IconColor;
        }
        
    }

    private void SetRewardATKLab(ZuoLuoData RewardWeapon, Color32 IconColor)
    {
        // Shows the two values with a slash between them, for example 120 and 480 give "120 /
        // 480".
        LabAtk.SetTextEx(RewardWeapon.UIChuShiMeiLi.ToString()+" / "+RewardWeapon.UITopMeiLi.ToString(), effectColor: IconColor);
    }
    private bool CheckEventIsUnlock(JinxEventInfo _curjinxEventInfo)
    {
        // The player's current value for this condition type is compared with event_type_count,
        // and equal counts unlock: a value of 5 against a requirement of 5 returns true, while 4
        // returns false.
        JinxEventType _curTiaojianType = _jinxEventService.GetEventTypeName(_curjinxEventInfo.event_type);
        bool result = false;


        int CurEventPlayerTiaoJianLevel = _jinxEventService.GetCurrectPlayerTiaojianInSpecialEventType(_curTiaojianType);
        if (CurEventPlayerTiaoJianLevel >= _curjinxEventInfo.event_type_count)
            result = true;
        
        return result;
    }

    private void SetBgWhiteColor(JinxEventInfo _curjinxEventInfo)
    {
        int EventId = _curjinxEventInfo.id;
        Color32 _ColorSetting = new Color32(255, 255, 255, 255);
        // Locked events stay white. Unlocked ids take their colour from the first digit, and an
        // unlisted first digit, or a 9xx id other than 901 to 903, also stays white.
        if (CheckEventIsUnlock(_curjinxEventInfo))
        {
            switch (EventId.ToString().Substring(0, 1))
            {
                case "1":
                    _ColorSetting = new Color32(173, 255, 0, 255);
                    break;
                case "2":
                    _ColorSetting = new Color32(0, 255, 255, 255);
                    break;
                case "3":
                    _ColorSetting = new Color32(255, 0, 255, 255);
                    break;
                case "4":
                    _ColorSetting = new Color32(255, 195, 0, 255);
                    break;
                case "9":
                    if (EventId==901)
                        _ColorSetting = new Color32(255, 56, 0, 255);
                    else if (EventId==902)
                        _ColorSetting = new Color32(255, 255, 255, 255);
                    else if (EventId==903)
                        _ColorSetting = new Color32(160, 160, 160, 255);
                
                    break;
           
            }
          
        }

        bgWhite.color = _ColorSetting;
    }

    /// <summary>
    /// Must be called before a click so that the callback receives the intended flag.
    /// </summary>
    public void SetIsYestodayEvent(bool isYestoday)
    {
        IsYestoday = isYestoday;
    }
}
