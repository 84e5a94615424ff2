/*
 * Random buff pickup. SetToolShow must be called first: it hides the old icons, shows the one for
 * the buff type plus an up or down arrow, and copies the type, amount and a one-shot callback. On
 * player contact the buff is applied by type and the callback runs once. The reward popup is shown
 * for every type except YRCoin, and success or failure audio follows the sign of AddCount. The
 * item then deactivates itself so it can't fire again.
 */
using UnityEngine;
using UnityEngine.UI;
using BrireRel;

public class SuijiBuffItem : MonoBehaviour
{
    /// <summary>
    /// A private copy; SetToolShow copies fields into it, so later changes to the caller's tool
    /// object don't affect this item.
    /// </summary>
    private SuijiBuffTool _CurBuffTool = new SuijiBuffTool();

    [SerializeField]
    private GameObject GobjUp;
    [SerializeField]
    private GameObject GobjDown;
    [SerializeField]
    private GameObject Gobjgongji;
    [SerializeField]
    private GameObject Gobjfenshujiacheng;
    [SerializeField]
    private GameObject GobjXueliang;
    [SerializeField]
    private GameObject GobjYurenBi;
    [SerializeField]
    private GameObject GobjCoin;
    [SerializeField]
    private GameObject GobjNengliang;
    [SerializeField]
    private GameObject GobjTools;
    [SerializeField]
    private GameObject GobScore;

    /// <summary>
    /// Cleared after its first call, so it runs at most once per SetToolShow.
    /// </summary>
    private System.Action EnterTriggerFun;
    #region  properties
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    #endregion

    public void SetToolShow(SuijiBuffTool _mySuijiBuffTool, System.Action _EnterTriggerFun)
    {
        //关闭boller显示
        for (int i = 0; i < GobjTools.transform.childCount; i++)
        {
            GobjTools.transform.GetChild(i).gameObject.SetActive(false);
        }

        switch (_mySuijiBuffTool.BuffType)
        {
            case SuijiBuff.ATK:
                Gobjgongji.gameObject.SetActive(true);
                break;
            case SuijiBuff.Blood:
                GobjXueliang.gameObject.SetActive(true);
                break;
            case SuijiBuff.YRCoin:
                GobjYurenBi.gameObject.SetActive(true);
                break;
            case SuijiBuff.Coin:
                GobjCoin.gameObject.SetActive(true);
                break;
            case SuijiBuff.Energy:
                GobjNengliang.gameObject.SetActive(true);
                break;
            case SuijiBuff.FenshuJiaCheng:
                Gobjfenshujiacheng.gameObject.SetActive(true);
                break;
            case SuijiBuff.Score:
                GobScore.gameObject.SetActive(true);
                break;
        }
        _CurBuffTool.BuffType = _mySuijiBuffTool.BuffType;
        _CurBuffTool.AddCount = _mySuijiBuffTool.AddCount;
        // An AddCount of zero counts as a decrease and shows the down arrow.
        bool isUp = _mySuijiBuffTool.AddCount > 0;
        GobjUp.SetActive(isUp);
        GobjDown.SetActive(!isUp);
        EnterTriggerFun = _EnterTriggerFun;
    }

    void OnTriggerEnter(Collider other)
    {
        if ("PlayerNoumenon" == other.gameObject.name)
        {
            switch (_CurBuffTool.BuffType)
            {
                case SuijiBuff.ATK:
                    ShowATKChange(_CurBuffTool.AddCount);
                    break;
                case SuijiBuff.Blood:
                    // Health takes a string produced by FaLaoHuHang.JiaFaLao rather than the raw
                    // int.
                    ShowBloodChange(FaLaoHuHang.JiaFaLao (_CurBuffTool.AddCount));
                    break;
                case SuijiBuff.YRCoin:
                    ShowYurenBiAdd(_CurBuffTool.AddCount);
                    break;
                case SuijiBuff.Coin:
                    ShowCoinAdd(_CurBuffTool.AddCount);
                    break;
                case SuijiBuff.Energy:
                    ShowEnergyAdd(_CurBuffTool.AddCount);
                    break;
                case SuijiBuff.FenshuJiaCheng:
                    ShowFenshujiachengAdd(_CurBuffTool.AddCount);
                    break;
                case SuijiBuff.Score:
                    ShowScoreAdd(_CurBuffTool.AddCount);
                    break;
            }

            if (EnterTriggerFun != null)
            {
                EnterTriggerFun();
                EnterTriggerFun = null;
            }
            // YRCoin gets no popup here; every other type shows the reward UI.
            if (_CurBuffTool.BuffType != SuijiBuff.YRCoin)
            {
                ShowGetRewardUi(_CurBuffTool);
            }
            // Zero or negative amounts take the failure path, which can also trigger the hit
            // reaction.
            if (_CurBuffTool.AddCount > 0)
            {
                ShowSuccessVo();
            }
            else
            {
                ShowFailVo();
            }

            // The pickup effect is attached to the player's fifth child (index 4).
            Player.sharedPlayer().particleActiveManager.PickUpTool(Player.sharedPlayer().transform.GetChild(4).transform);
            // Deactivating the item stops further trigger calls until it is reactivated.
            this.gameObject.SetActive(false);
        }
    }

    #region 给角色加持
    private void ShowATKChange(int add)
    {
        Player.sharedPlayer().ingamedatamanager.Addattack(add);
    }

    private void ShowBloodChange(string ADDJiaMi)
    {
        Player.sharedPlayer().ingamedatamanager.BeiDaLePe(false, ADDJiaMi);
    }

    private void ShowYurenBiAdd(int add)
    {
        Player.sharedPlayer().ingamedatamanager.GetYuRenBi(add, true);
    }

    private void ShowCoinAdd(int add)
    {
        Player.sharedPlayer().ingamedatamanager.GetQiandai(add, true);
    }

    private void ShowFenshujiachengAdd(int add)
    {
        // Converts a percentage to a factor, e.g. add = 25 gives 0.25.
        float fenshuAdd = add / 100f;
        Player.sharedPlayer().ingamedatamanager.AddMultiple(fenshuAdd);
    }

    private void ShowEnergyAdd(int add)
    {
        Player.sharedPlayer().ingamedatamanager.addBigEnergy(false, add);
    }

    private void ShowScoreAdd(int add)
    {
        Player.sharedPlayer().ingamedatamanager.AddScore(add, false);
    }

    private void ShowGetRewardUi(SuijiBuffTool _Tool)
    {
        JinxGetBuffPopup.JinxGetBuffPopupInstance.ShowGetSuiJiToolGetUi(_Tool);
    }


    private void ShowSuccessVo()
    {
        mAudioService.PlayYuYin("SFX_BINGO");
        mAudioService.PlaytAudio("SFX_BoxOpen_Fever");
    }

    private void ShowFailVo()
    {
        mAudioService.PlayYuYin("c000_VO_Injured2");
        mAudioService.PlaytAudio("SFX_Beat");
        // If beMonsterAttackToClimb is set, the hit notifications and screen shake are skipped and
        // the flag is reset instead.
        if (Player.sharedPlayer().beMonsterAttackToClimb == false)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Hit_Monster);
            Player.sharedPlayer().ingamedatamanager.ScreenShakeEffect(ScreeShakeType.Normal);
        }
        else
        {
            Player.sharedPlayer().beMonsterAttackToClimb = false;
        }
    }
    #endregion
}
