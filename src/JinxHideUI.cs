/*
 * Hides or restores the battle interface and mutes or unmutes the two audio channels together,
 * recording the state in a static flag that any code can read. Awake publishes the instance
 * through a static field, clears the flag and deactivates the serialized object. HideBattleUI
 * deactivates that object again, but ShowBattleUI never reactivates it. Show undoes each
 * battle-manager and mixer call that Hide makes.
 */
using UnityEngine;
using UnityEngine.UI;

public class JinxHideUI : MonoBehaviour
{
    public static JinxHideUI ShareJinxHideUI;

    public static bool ISHideUi;

    [SerializeField] private GameObject GobjGMBth;

    private GameDataLocal CurgameDataLocal
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal(); }
    }

    private JinxUserInfoService userInfoService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); }
    }

    private void Awake()
    {
        ShareJinxHideUI = this;
        ISHideUi = false;
        GobjGMBth.SetActive(false);
    }
    
    public void ShowBattleUI()
    {
        // Only the flag is reset here, while the serialized object stays inactive.
        ISHideUi = false;

        GameBattleManager.instance.BattleUiShow();
        GameBattleManager.instance.RefreshZhunXinKeDu();
        AudioMixerManager.ShareSingleTon.MuteBgmVolume(false);
        AudioMixerManager.ShareSingleTon.MutePeiYinVolume(false);
    }

    public void HideBattleUI()
    {
        // This runs before the flag is set, so the object is hidden even if a manager call after
        // it throws.
        GobjGMBth.SetActive(false);
        ISHideUi = true;

        GameBattleManager.instance.BattleUiHide();
        GameBattleManager.instance.HideZhunXin();
        AudioMixerManager.ShareSingleTon.MuteBgmVolume(true);
        AudioMixerManager.ShareSingleTon.MutePeiYinVolume(true);
    }

    void JueseScale()
    {
        Player.sharedPlayer().PlayerScaleForVideo();
    }
}
