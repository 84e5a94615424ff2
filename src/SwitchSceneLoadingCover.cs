/*
 * Drives the cover shown while scenes switch. It subscribes to three notifications and keeps a
 * static reference to itself. It also keeps a static isLoading flag, which the show and hide
 * handlers raise and clear along with LoadingUI and PaPa. Each time it is enabled, it shows one
 * child of GobjRealTips, chosen by an index kept in the game statistics service, and fills
 * owned/total labels. SetLoadingValue advances that saved index once progress reaches 1, so the
 * next cover shows the next tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchSceneLoadingCover : MonoBehaviour {
  public static SwitchSceneLoadingCover switchSceneLoadingCover = null;
  /// <summary>
  /// Static, so other code can read it without a reference; both OnEnable and the show handler set
  /// it.
  /// </summary>
  public static bool isLoading = false;
  private UILabel loadingText; //loading：

  [SerializeField]    private GameObject GobjRealTips;
  [SerializeField]    private GameObject PaPa;
  [SerializeField]    private UILabel weaponTongJi;
  [SerializeField]    private UILabel suitsTongJi;
  [SerializeField]    private UILabel girlTongJi;
  [SerializeField]    private GameObject TongJi;
  [SerializeField]    private GameObject LoadingUI;

  private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
  private float showPanelTime = .5f;

  private void Start() {
    NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_SHOW);
    NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_COVER_HIDE);
    NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_SWITCH_SCENE_LOADING_PLAY_JIN_CHANG);
    switchSceneLoadingCover = this;

    PaPa.gameObject.SetActive(true);

    //初始化 统计数值
    ShanZhiManager.RegisterTotalPartCountEvent(SetLabSuitsTongJi, -1, true);
    ZuoLuoManager.RegisterTotalZuoLuoCountEvent(SetWeaponTongji, -1, true);

  }

  /// <summary>
  /// On first activation Unity runs OnEnable before Start, so the tip and the character count are
  /// filled before Start registers the count callbacks.
  /// </summary>
  private void OnEnable() {
    ShowTips();
    ShowTongji();
    isLoading = true;
  }

  /// <summary>
  /// The empty catch swallows any exception from unregistering during teardown.
  /// </summary>
  private void OnDestroy() {
    try {
      ShanZhiManager.UnregisterTotalPartCountEvent(SetLabSuitsTongJi);
      ZuoLuoManager.UnregisterTotalZuoLuoCountEvent(SetWeaponTongji);

    }
    catch (System.Exception) {
    }
   
  }
  private void ShowTongji() {
    RefreshGirlTongji();
    TongJi.SetActive(true);
  }

  /// <summary>
  /// Turns off audio playback and automatic share popups while the cover is up; the hide handler
  /// turns share popups back on.
  /// </summary>
  private void JinxSwicthSceneLoadingCoverShow() {
    isLoading = true;
    PaPa.gameObject.SetActive(true);
    mAudioService.PlayYinXiao("SFX_Checkbox_Open", 1);
    LoadingUI.SetActive(true);
    AudioPlayTool.SetCanPlayAudio(false);
    ScreenshotTool.SetCanAutoPopupShareWindow(false);
  }

  /// <summary>
  /// Starts the entrance animations and refreshes a status; it hides nothing itself.
  /// </summary>
  private void JinxSwicthSceneLoadingCoverHideAndPlayJinChang() {
    QUASAVIKJinChangAnimation.PlayQUASAVIKJinChangAniamtion();
    if (PlayerJinChangAnimation.Instance != null) {
      PlayerJinChangAnimation.Instance.PlayJueSeJinChangAnimation();
    }
    YueKaQUASAVIK.RefreshYueKaStatus();
  }

  private void JinxSwicthSceneLoadingCoverHide() {
    LoadingUI.SetActive(false);
    isLoading = false;
    PaPa.gameObject.SetActive(false);
    ScreenshotTool.SetCanAutoPopupShareWindow(true);
  }

  private void HidePanel() {
    PaPa.gameObject.SetActive(false);
  }

  public void SetLoadingValue(float value) {

    // Compares with a tolerance of 0.00001 because progress is a float; only the final value
    // advances the index.
    if (Mathf.Abs(value - 1f) <= 0.00001) {
      int LoadingBanchi1TipsNumber = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLoadingTipsNumber();
      // Wraps to 0 after the last tip: with 5 children, a saved 4 becomes 0 and a saved 2 becomes
      // 3.
      if (LoadingBanchi1TipsNumber + 1 >= GobjRealTips.transform.childCount) {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SaveLoadingTipsNumber(0);
      }
      else {
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SaveLoadingTipsNumber(LoadingBanchi1TipsNumber + 1);
      }
    }
  }

  private void ShowTips() {
    // Without this guard, ChangeTips would ask for child -1 when there are no tips.
    if (GobjRealTips.transform.childCount > 0) {
      ChangeTips();
    }
  }

  /// <summary>
  /// Runs until stopped and re-reads the saved index every 8 seconds; that index moves only through
  /// SetLoadingValue.
  /// </summary>
  private IEnumerator ShowTipsCircle() {
    while (true) {
      ChangeTips();
      yield return new WaitForSeconds(8);
    }
  }

  public void ChangeTips() {
    int LoadingBanchi1TipsNumber = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLoadingTipsNumber();
    for (int i = 0; i < GobjRealTips.transform.childCount; i++) {
      GobjRealTips.transform.GetChild(i).gameObject.SetActive(false);
    }
    // Clamps a saved index that lies beyond the last child: a saved 7 with 5 children shows child
    // 4.
    if (LoadingBanchi1TipsNumber > GobjRealTips.transform.childCount - 1) {
      LoadingBanchi1TipsNumber = GobjRealTips.transform.childCount - 1;
    }

    GobjRealTips.transform.GetChild(LoadingBanchi1TipsNumber).gameObject.SetActive(true);
  }

  private void SetWeaponTongji(int nowned, int totall) {
    weaponTongJi.text = nowned.ToString() + "/" + totall.ToString();
  }

  private void SetLabSuitsTongJi(int own, int max) {
    suitsTongJi.text = own.ToString() + "/" + max.ToString();
  }

  /// <summary>
  /// Sums four owned counts for the default character against one total, for example 3+1+0+2 over
  /// 20 shows "6/20".
  /// </summary>
  private void RefreshGirlTongji() {
    string defaultBH = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
    int ownCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiCount(defaultBH);
    int ownZuiCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiZuiCount(defaultBH);
    int ownYanCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuVelveRenCount(defaultBH);
    int ownYYCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUIOwnLuFeiYYCount(defaultBH);
    int totalCount = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetUILuFeiTotalCount(defaultBH);

    int total_own = ownCount + ownZuiCount + ownYanCount + ownYYCount;
    girlTongJi.text = total_own.ToString() + "/" + totalCount.ToString();
  }

  public void ClickChangeTips() {
    string name = "ShowTipsCircle";
    // Stopping by the same string name first keeps a single cycle running and restarts its
    // 8-second wait from the click.
    this.StopCoroutine(name);
    this.StartCoroutine(name);
  }

}
