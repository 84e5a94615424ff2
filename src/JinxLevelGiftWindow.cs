/*
 * Shows the level-up gift panel for the default character. RefreshWindowAndCheckCurLevel asks the
 * data service which gift level applies, using the character's level and the level of the last
 * gift taken. It stores that level in curLvl and shows either the claim button or a tip naming the
 * level. ShowLvGiftWindow must run first, because it stores the success callback and sets curLvl.
 * A claim opens the treasure chest page with that level's reward box, records the level as claimed
 * and saves; the chest page's callback then refreshes the panel, keeps it open or closes it, and
 * calls the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;
using BrireRel;
using Core.Kernel.Cipher;
using DG.Tweening;

public class JinxLevelGiftWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject gobjVwLvlGit;

    [SerializeField]
    private UILabel labVwLvl;

    [SerializeField]
    private GameObject gobjVwBtnWatch;

    [SerializeField]
    private UISprite SprBthADicon;

    [SerializeField]
    private UILabel LabBthGet;

    [SerializeField]
    private UILabel TipsLable;

    [SerializeField]
    private GameObject GobjGetBtnGuidePoint;

    /// <summary>
    /// Gift level chosen by the last refresh, or -1 when none applies; WatchSuccess reads it to
    /// pick the reward box and the level to record.
    /// </summary>
    private int curLvl;
    private QuaviRiaDataService _gmData;
    private QuaviRiaDataService gmData
    {
        get
        {
            if (_gmData == null)
            {
                _gmData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
            }
            return _gmData;
        }
    }

    private System.Action GetRewardSuccFunc;

    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// 显示升级礼包的窗口
    /// </summary>
    /// <param name="GetRewardSuccCallBack">获取奖励成功后的回调</param>
    public void ShowLvGiftWindow(System.Action GetRewardSuccCallBack)
    {
        GetRewardSuccFunc = GetRewardSuccCallBack;

        // The panel stays hidden when the refresh finds no gift level (curLvl -1); the back key
        // and guide setup below still run in that case.
        gobjVwLvlGit.SetActive(RefreshWindowAndCheckCurLevel());

        //返回键关闭界面
        QiXunADManager.SetonClickAndBackBth(ClickCloseView);

        GobjGetBtnGuidePoint.SetActive(false);

        isInGuide = false;
        // Set while the panel is open and cleared again in ClickCloseView.
        GuidePanleSFX.StopALLNoise = true;
        // The guide starts only when isOldGuide is false and GetXiaoBaiAllWan reports the
        // LevelGift module as not yet done.
        if (!JinxServiceFactory.isOldGuide && !ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.LevelGift))
        {
            StartGuide();
        }
    }


    private bool RefreshWindowAndCheckCurLevel()
    {
        bool canGetReward = false;

        RoleDetailData SelectedRole = getRecordCharacter();
        // canGetReward is filled by reference from the character's level and the level whose gift
        // was last taken.
        curLvl = gmData.GetCurrGiveLvl(SelectedRole.level, SelectedRole.lastLvfGift, ref canGetReward);

        if (curLvl == -1)
        {
            return false;
        }

        gobjVwBtnWatch.SetActive(canGetReward);

        labVwLvl.text = string.Format("Lv.{0}", curLvl);

        if (canGetReward)
        {
			SetButton (curLvl);
			TipsLable.text = " ";
        }
        else
        {
			string tipsBefore = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Gift_Windows_TipsLable_0");
			string tipsAfter = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Gift_Windows_TipsLable_1");
			// Builds tipsBefore, then the tagged level text, then tipsAfter; with curLvl 5 the
			// middle part reads [D1FF00FF]Lv.5. When isAR is set, the level goes first and the two
			// text parts sit on separate lines.
			TipsLable.text = string.Format(tipsBefore + "[D1FF00FF]Lv.{0}" + tipsAfter, curLvl);
			if (GameLanguageIP.isAR)
			{
				TipsLable.text = string.Format("[D1FF00FF]Lv.{0}" + tipsBefore + "\n" + tipsAfter, curLvl);
			}
        }

        return true;
    }


    #region 按钮点击回调及其他类方法
    /// <summary>
    /// Hides the panel, puts the back key back on the quit-game handler and clears StopALLNoise.
    /// </summary>
    private void ClickCloseView()
    {
        gobjVwLvlGit.SetActive(false);

        QiXunADManager.SetAndBackBthQuitGame();
        GuidePanleSFX.StopALLNoise = false;
    }

    /// <summary>
    /// Claims at once through WatchSuccess; during the guide it also hides the pointer and marks
    /// the LevelGift guide as over.
    /// </summary>
    private void ClickBtnWacth()
    {
            WatchSuccess();
            FlurryStatisticsGame.LevelGift_Click_Btn(0, 1);
            if (isInGuide)
            {
                GobjGetBtnGuidePoint.SetActive(false);
                GuideStepInvoker.SetElmeTiaOver(ElmeTiaXiaoBaiModule.LevelGift);
            }
    }

    private void WatchSuccess()
    {

        string id = gmData.GetCharacterLevelUpData(curLvl).rwd_box_id;
        // Without a reward box id for curLvl, nothing is shown, recorded or saved.
        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        List<string> lsLevelGifts = new List<string>();
        lsLevelGifts.Add(id);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);

        gobjVwLvlGit.SetActive(false);
        // The callback posts the home refresh and re-runs the level check: the panel reopens if
        // another gift level is found, otherwise ClickCloseView runs. The caller's callback is
        // invoked in both cases.
        chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(lsLevelGifts, () =>
                                                                                                         {
                                                                                                             NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                                                                                                             if (RefreshWindowAndCheckCurLevel())
                                                                                                             {
                                                                                                                 gobjVwLvlGit.SetActive(true);
                                                                                                             }
                                                                                                             else
                                                                                                             {
                                                                                                                 ClickCloseView();
                                                                                                             }
                                                                                                             GetRewardSuccFunc?.Invoke();
                                                                                                         }, false);

        //更新角色数据
        getRecordCharacter().lastLvfGift = curLvl;
        // Persists lastLvfGift, now equal to the claimed level, so later refreshes pass it as the
        // last gift level.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().SaveCharactersData();
    }
    #endregion

    #region 新手引导

    /// <summary>
    /// Reset by every ShowLvGiftWindow and set by StartGuide; ClickBtnWacth checks it before ending
    /// the guide.
    /// </summary>
    bool isInGuide;
    void StartGuide()
    {
        isInGuide = true;
        // The delegate, when the guide runs it, shows the pointer on the get button.
        GuideStepInvoker.StartGuide(ElmeTiaXiaoBaiModule.LevelGift, 1, null, delegate {GobjGetBtnGuidePoint.SetActive(true);});
    }


    #endregion

    #region 工具
	/// <summary>
	/// An empty id selects the default character; every call here passes none.
	/// </summary>
	RoleDetailData getRecordCharacter(string characterId = "")
    {
        if (string.IsNullOrEmpty(characterId))
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter();
        }
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacter(characterId);
    }

    void SetButton(int _boxLevel)
    {
        SprBthADicon.gameObject.SetActive(false);
    }


    /// <summary>
    /// Returns an offset whose x is 38 for levels of 10 and up and 10 below. Its y is -1 for the
    /// three Chinese language names and -5 otherwise, so level 12 in English gives (38, -5, 0).
    /// </summary>
    Vector3 GetLabBthGetPos(int _boxLevel)
    {
        Vector3 _XiaFangFangXiang;
        switch (GameLanguageIP.sysLanguage)
        {
            case "English":
                _XiaFangFangXiang = (_boxLevel >= 10) ? new Vector3(38f, -5f, 0f) : new Vector3(10f, -5f, 0f);

                break;
            case "Chinese":
            case "ChineseSimplified":
            case "ChineseTraditional":
                _XiaFangFangXiang = (_boxLevel >= 10) ? new Vector3(38f, -1f, 0f) : new Vector3(10f, -1f, 0f);

                break;
            default:
                _XiaFangFangXiang = (_boxLevel >= 10) ? new Vector3(38f, -5f, 0f) : new Vector3(10f, -5f, 0f);

                break;
        }
        return _XiaFangFangXiang;
    }
    #endregion
}
