/*
 * Shows a short popup when a random buff is picked up. A positive amount goes to the upper panel
 * with a plus sign, and a zero or negative amount goes to the lower panel. Start stores the
 * component in the static instance field and hides both panels. Each ShowGetSuiJiToolGetUi call
 * fills one panel, plays a pickup sound and restarts a coroutine that hides both panels two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class JinxGetBuffPopup : MonoBehaviour
{
    [SerializeField]
    private UISprite SprUpBuffSprName;
    [SerializeField]
    private UISprite SprDownBuffSprName;
    [SerializeField]
    private UILabel LabUpBuffAddCount;
    [SerializeField]
    private UILabel LabDownBuffAddCount;
    [SerializeField]
    private GameObject GobjUpinfo;
    [SerializeField]
    private GameObject GobjDowninfo;


    /// <summary>
    /// Set in Start, so it is null until the first Start runs, and a later instance's Start
    /// overwrites it.
    /// </summary>
    public static JinxGetBuffPopup JinxGetBuffPopupInstance;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    // Use this for initialization
    void Start()
    {
        JinxGetBuffPopupInstance = this;
        GobjUpinfo.SetActive(false);
        GobjDowninfo.SetActive(false);
    }

    /// <summary>
    /// Example: AddCount 5 with FenshuJiaCheng shows "+5%" in the upper panel; AddCount -3 shows
    /// "-3" in the lower panel; AddCount 0 also goes to the lower panel as "0".
    /// </summary>
    public void ShowGetSuiJiToolGetUi(SuijiBuffTool _GetBuff)
    {
        string GetCount = _GetBuff.AddCount.ToString();
        if (_GetBuff.BuffType == SuijiBuff.FenshuJiaCheng)
        {//計算分數的話，要顯示加%
            GetCount += "%";
        }
        mAudioService.PlaytAudio("SFX_GetBag");
        if (_GetBuff.AddCount > 0)
        {
            SprUpBuffSprName.spriteName = GetBuffShowUiSpriteName(_GetBuff.BuffType);
            LabUpBuffAddCount.text = "+" + GetCount;
        }
        else
        {
            SprDownBuffSprName.spriteName = GetBuffShowUiSpriteName(_GetBuff.BuffType);
            LabDownBuffAddCount.text = GetCount;
        }
        // Exactly one panel is active after this, matching the branch taken above.
        GobjUpinfo.SetActive(_GetBuff.AddCount > 0);
        GobjDowninfo.SetActive(_GetBuff.AddCount <= 0);
        // Stopping by name before starting restarts the two-second timer, so back-to-back pickups
        // stay visible for two seconds after the last one.
        StopCoroutine("waitforanimtion");
        StartCoroutine("waitforanimtion");
    }

    /// <summary>
    /// Any buff type not listed in the switch falls back to the coin icon, the same as Coin.
    /// </summary>
    string GetBuffShowUiSpriteName(SuijiBuff _bufftype)
    {
        string _SpriName = "Player_Icon_Coins_Big";
        switch (_bufftype)
        {
            case SuijiBuff.ATK:
                _SpriName = "Player_Icon_ARMS_Big";
                break;
            case SuijiBuff.Blood:
                _SpriName = "Player_Icon_Health_Big";
                break;
            case SuijiBuff.YRCoin:
                _SpriName = "YurenBi";
                break;
            case SuijiBuff.Coin:
                _SpriName = "Player_Icon_Coins_Big";
                break;
            case SuijiBuff.Energy:
                _SpriName = "energy";
                break;
            case SuijiBuff.FenshuJiaCheng:
                _SpriName = "Player_Icon_Jiacheng_big";
                break;
            case SuijiBuff.Score:
                _SpriName = "Player_Icon_Jiangbei_Big";
                break;
        }
        return _SpriName;
    }

    IEnumerator waitforanimtion()
    {
        yield return new WaitForSeconds(2);
        GobjUpinfo.gameObject.SetActive(false);
        GobjDowninfo.gameObject.SetActive(false);
    }
}
