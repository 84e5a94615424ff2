/*
 * Runs a step-by-step tutorial for the battle screens. It alternates between dialogs played by
 * GuideStepInvoker and highlights raised through public Action fields. CheckGuide decides once
 * whether to start; the starting step comes lazily from saved progress through CurGuideSet. When a
 * dialog finishes, GuideOnFinishCallBack shows the highlight for the next action. When the player
 * presses that control, outside code calls OnClickGuideBtn, which hides the highlight, advances
 * the step and plays the next dialog. OnZBDaoJiShiDone and OnKillBoss hook the Boss fight into the
 * chain, and the RewardGuide and EndGuide dialogs finish it by calling the stored end callback.
 */
using System;
using UnityEngine;

public class JXDGGuideManager : MonoBehaviour
{
	#region 引导

    /// <summary>
    /// Values are implicit and sequential from None = 0, and saved progress is read back by number
    /// (for example 3 becomes ShuXingIntroGuide). Inserting or reordering members therefore shifts
    /// saved steps. Each member's name is also the key passed to GuideStepInvoker.
    /// </summary>
    public enum GuideStepType
    {
	    #region 开始引导
	    
	    None = 0,
	    
	    #region 第一步伤害引导
	    
	    // 设置刷BOSS战斗场景第一步弹窗,第二步设置一键刷怪完成战斗后获取的宝箱按钮飞UI引导
	    StartGuide,
	    // 设置点击宝箱完成后刷怪，获取装备，武器升级按钮飞UI引导
	    GuaJiShouYiGuide,
	    
	    #endregion
	    
	    #region 第二步伤害引导
	    
	    // 全屏引导，伤害参数描述
	    ShuXingIntroGuide,
	    // 全屏引导，攻击参数描述
	    AtkIntroGuide,
	    // 全屏引导，破甲参数描述
	    PoJiaIntroGuide,
	    // 全屏引导，敏中参数描述
	    MinZhongIntroGuide,
	    // 全屏引导，幸运参数描述
	    XinYunIntroGuide,
	    // 全屏引导，爆爆参数描述
	    BaoZouIntroGuide,
	    
	    #endregion
	    
	    #region 零费BOSS
	    
	    // 点击buff图标炮塔飞UI引导
	    BossShuXingBtnGuide,
	    // 点击关闭炮塔属性页面飞UI引导
	    CloseBossShuXingBtnGuide,
	    // 重置按钮炮塔飞UI引导
	    ResetShuXingBtnGuide,
	    // 挑战飞UI引导
	    TiaoZhanBossGuide,
	    
	    #endregion

	    // 击杀完成BOSS后点击任意处继续引导
	    TapScreenGuide,
	    
	    #endregion
	    
	    // 返回炮塔战斗场景第一步弹窗
	    RewardGuide,
	    EndGuide
    }
    
    /// <summary>
    /// Gates OnClickGuideBtn, OnZBDaoJiShiDone, OnKillBoss and every Show* helper, so nothing is
    /// highlighted or advanced before StartGuide or after EndGuide.
    /// </summary>
    private bool IsInGuide = false;
    private ElmeTiaXiaoBaiModule module = ElmeTiaXiaoBaiModule.JiXieDiGuo;
    private Action _onEndGuide;

    /// <summary>
    /// Highlight hooks assigned by outside code and invoked with ?., so an unassigned one is
    /// silently skipped.
    /// </summary>
    public Action<bool> showGuaJiBaoXiangBtnGuide;
    public Action<bool> showLingQuGuaJiShouYiBtnGuide;
    public Action<ShuXingType, bool> showShuXingGuideQuanQuan;
    public Action<bool> showBossShuXingBtnGuideQuanQuan;
    public Action<bool> showCloseBossShuXingWindowGuideQuanQuan;
    public Action<bool> showResetShuXingBtnGuideQuanQuan;
    public Action<bool> showResetShuXingWindowReturnGuideQuanQuan;
    public Action<bool> showTiaoZhanBossBtnGuideQuanQuan;
    public Action<bool> showKillBossReturnBtnGuideQuanQuan;

    /// <summary>
    /// One-shot callback from OnZBDaoJiShiDone; it is cleared after its first invocation.
    /// </summary>
    private Action OnFinishTapScreenGuide;
    /// <summary>
    /// Set once the GuaJi chest highlight has been shown in this session; GuaJiShouYiGuide uses it
    /// to tell a fresh run from a resumed one.
    /// </summary>
    private bool isFinishStartGuideJumpToGuaJiShouYiGuide;
    /// <summary>
    /// These two flags are set when the matching button press is reported and are never cleared
    /// here. From then on, finishing their dialog moves on to the follow-up highlight.
    /// </summary>
    private bool isShowResetShuXingWindow;
    private bool isShowBossShuXingWindow;
    
    private JXDGDataLoginManager dataService
    {
	    get { return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();  }
    }

    private GuideStepType mCurGuideSet;
    private GuideStepType CurGuideSet
    {
	    get
	    { 
		    // None acts as "not loaded yet", so saved progress is read on first access and cached.
		    // Assigning any other step prevents further reloads.
		    if (mCurGuideSet == GuideStepType.None) {
				
			    int val = ElmeTiaNeiHan.GetXiaoBaiSte(module);
			    
			    // Saved values below 1 fall back to StartGuide; for example 0 or -5 both become 1.
			    if (val < 1)
			    {
				    val = 1;
			    }
                
			    // Enum.ToObject does not validate the value. A saved 20 yields an unnamed step
			    // whose ToString is "20", and it matches no case in GuideOnFinishCallBack.
			    mCurGuideSet = (GuideStepType)Enum.ToObject(typeof(GuideStepType), val);
		    }
		    return mCurGuideSet;
	    }set
	    {
		    mCurGuideSet = value;
	    }
    }
    
    /// <summary>
    /// Starts the guide only when all three checks say it has not been done: not an old-guide
    /// install, the module is not marked complete, and the battle is not already ended. Otherwise
    /// EndGuide runs, which invokes onEndGuide right away.
    /// </summary>
    public void CheckGuide(Action onStartGuide, Action onEndGuide)
    {
	    this._onEndGuide = onEndGuide;

	    var isInstallOldGuide = JinxServiceFactory.isOldGuide;
	    var isGuide = ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
	    var isKill = dataService.IsEndBattle();
	    if (!isInstallOldGuide && !isGuide && !isKill)
        {
            onStartGuide?.Invoke();
            StartGuide();
        }
        else
        {
            EndGuide();
        }
    }
    
    private void StartGuide()
    {
	    this.IsInGuide = true;
	    AlneNorADManager.SetIsInGuide(true);
	    this.ShowGuideWindow();
    }

    /// <summary>
    /// _onEndGuide is cleared after invoking, so a second EndGuide does not fire it again.
    /// </summary>
    private void EndGuide()
    {
	    this.IsInGuide = false;
	    AlneNorADManager.SetIsInGuide(false);
	    if (_onEndGuide != null)
	    {
		    _onEndGuide();
		    _onEndGuide = null;
	    }
    }
    
    private void ShowGuideWindow(Action onGuideStart = null)
    {
	    onGuideStart?.Invoke();
        // The current step's name selects the dialog, and GuideOnFinishCallBack is registered as
        // the callback for when that dialog finishes.
        GuideStepInvoker.StartGuideByChangeEquip(module, this.CurGuideSet.ToString(), dataService.GetJinxBlaBlaBlaModelInfo(), dataService.GetBlaBlaDuiHuaName(), null, GuideOnFinishCallBack, null);
    }
    
    /// <summary>
    /// Runs when the current step's dialog finishes and raises the highlight for the next player
    /// action. Most branches wait for a press reported through OnClickGuideBtn, while RewardGuide
    /// and EndGuide move on by themselves.
    /// </summary>
    private void GuideOnFinishCallBack()
    {
	    switch (CurGuideSet)
	    {
		    #region 领取发卡器
		    
		    case GuideStepType.StartGuide:
			    this.ShowGuaJiBaoXiangBtnGuide(true);
			    this.isFinishStartGuideJumpToGuaJiShouYiGuide = true;
			    break;
		    case GuideStepType.GuaJiShouYiGuide:
			    // On a resumed run that starts at this step, the flag is false. The chest
			    // highlight is shown first, and that press sets this step again and replays its
			    // dialog, after which the flag is true and the income highlight appears.
			    if (this.isFinishStartGuideJumpToGuaJiShouYiGuide)
			    {
				    this.ShowLingQuGuaJiShouYiBtnGuide(true);
			    }
			    else
			    {
				    this.ShowGuaJiBaoXiangBtnGuide(true);
				    this.isFinishStartGuideJumpToGuaJiShouYiGuide = true;
			    }
			    break;
		    
		    #endregion
		    
		    #region 属性介绍
		    
		    case GuideStepType.ShuXingIntroGuide:
			    this.ShowAtkGuideQuanQuan(true);
			    break;
		    case GuideStepType.AtkIntroGuide:
			    this.ShowPoJiaGuideQuanQuan(true);
			    break;
		    case GuideStepType.PoJiaIntroGuide:
			    this.ShowMinZhongGuideQuanQuan(true);
			    break;
		    case GuideStepType.MinZhongIntroGuide:
			    this.ShowXinYunGuideQuanQuan(true);
			    break;
		    case GuideStepType.XinYunIntroGuide:
			    this.ShowBaoZouGuideQuanQuan(true);
			    break;
		    case GuideStepType.BaoZouIntroGuide:
			    this.ShowBossShuXingBtnGuideQuanQuan(true);
			    break;
		    
		    #endregion
		    
		    #region 属性面板
		    
		    case GuideStepType.BossShuXingBtnGuide:
			    // If progress resumes here without the panel-opening press, the button highlight
			    // is shown again instead of the close highlight. The same holds for the reset
			    // branch below.
			    if (this.isShowBossShuXingWindow)
			    {
				    this.ShowCloseBossShuXingWindowGuideQuanQuan(true);
			    }
			    else
			    {
				    this.ShowBossShuXingBtnGuideQuanQuan(true);
			    }
			    break;
		    case GuideStepType.ResetShuXingBtnGuide:
			    if (this.isShowResetShuXingWindow)
			    {
				    this.ShowResetShuXingWindowReturnGuideQuanQuan(true);
			    }
			    else
			    {
				    this.ShowResetShuXingBtnGuideQuanQuan(true);
			    }
			    break;
		    case GuideStepType.TiaoZhanBossGuide:
			    this.ShowTiaoZhanBossBtnGuideQuanQuan(true);
			    break;
		    
		    #endregion
		    
		    #region 杀死BOSS
		    
		    case GuideStepType.TapScreenGuide:
			    // The callback stored by OnZBDaoJiShiDone takes precedence. Without it, the guide
			    // jumps straight to the RewardGuide step.
			    if (this.OnFinishTapScreenGuide != null)
			    {
				    this.OnFinishTapScreenGuide();
				    this.OnFinishTapScreenGuide = null;
			    }
			    else
			    {
				    this.OnClickGuideBtn(GuideStepType.RewardGuide);
			    }
			    break;
		    #endregion
		    
		    case GuideStepType.RewardGuide:
			    // Two dialogs run back to back: this one finishes by starting EndGuide's dialog,
			    // and finishing that dialog ends the guide.
			    this.CurGuideSet = GuideStepType.EndGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.EndGuide:
			    this.EndGuide();
			    break;
	    }
    }

    #region 点击引导按钮

    /// <summary>
    /// Receives the step tied to the control the player pressed. Each branch hides the previous
    /// highlight, makes that step current and plays its dialog, except for
    /// CloseBossShuXingBtnGuide. Steps without a case are ignored.
    /// </summary>
    public void OnClickGuideBtn(GuideStepType guideStepType)
    {
	    if (!this.IsInGuide)
		    return;

	    switch (guideStepType)
	    {
		    case GuideStepType.GuaJiShouYiGuide:
			    this.ShowGuaJiBaoXiangBtnGuide(false);
			    this.CurGuideSet = GuideStepType.GuaJiShouYiGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.ShuXingIntroGuide:
			    this.ShowLingQuGuaJiShouYiBtnGuide(false);
			    this.CurGuideSet = GuideStepType.ShuXingIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.AtkIntroGuide:
			    this.ShowAtkGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.AtkIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.PoJiaIntroGuide:
			    this.ShowPoJiaGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.PoJiaIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.MinZhongIntroGuide:
			    this.ShowMinZhongGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.MinZhongIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.XinYunIntroGuide:
			    this.ShowXinYunGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.XinYunIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.BaoZouIntroGuide:
			    this.ShowBaoZouGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.BaoZouIntroGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.BossShuXingBtnGuide:
			    this.isShowBossShuXingWindow = true;
			    this.ShowBossShuXingBtnGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.BossShuXingBtnGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.CloseBossShuXingBtnGuide:
			    // No dialog here and the current step is left unchanged; only the highlight moves
			    // from the close button to the reset button.
			    this.ShowCloseBossShuXingWindowGuideQuanQuan(false);
			    this.ShowResetShuXingBtnGuideQuanQuan(true);
			    break;
		    case GuideStepType.ResetShuXingBtnGuide:
			    this.isShowResetShuXingWindow = true;
			    this.ShowResetShuXingBtnGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.ResetShuXingBtnGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.TiaoZhanBossGuide:
			    this.ShowResetShuXingWindowReturnGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.TiaoZhanBossGuide;
			    this.ShowGuideWindow();
			    break;
		    case GuideStepType.RewardGuide:
			    this.ShowKillBossReturnBtnGuideQuanQuan(false);
			    this.CurGuideSet = GuideStepType.RewardGuide;
			    this.ShowGuideWindow();
			    break;
	    }
    }

    #endregion

    #region 武器参数介绍

    /// <summary>
    /// 挂机宝箱按钮飞UI引导
    /// </summary>
    private void ShowGuaJiBaoXiangBtnGuide(bool show = true)
    {
	    // Every Show* helper below returns early outside the guide, so hide calls made after
	    // EndGuide are dropped as well.
	    if (!this.IsInGuide)
		    return;
	    
	    this.showGuaJiBaoXiangBtnGuide?.Invoke(show);
    }
	
    /// <summary>
    /// 领取挂机收益按钮飞UI引导
    /// </summary>
    private void ShowLingQuGuaJiShouYiBtnGuide(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showLingQuGuaJiShouYiBtnGuide?.Invoke(show);
    }

    /// <summary>
    /// 攻击参数描述圈圈引导
    /// </summary>
    private void ShowAtkGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;

	    showShuXingGuideQuanQuan?.Invoke(ShuXingType.ATK, show);
    }
  
    private void ShowPoJiaGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    showShuXingGuideQuanQuan?.Invoke(ShuXingType.PoJia, show);
    }
  
    private void ShowMinZhongGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    showShuXingGuideQuanQuan?.Invoke(ShuXingType.MinZhong, show);
    }
    
    private void ShowXinYunGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    showShuXingGuideQuanQuan?.Invoke(ShuXingType.LuckyAttack, show);
    }
    
    private void ShowBaoZouGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    showShuXingGuideQuanQuan?.Invoke(ShuXingType.BaoZouDiaoLuo, show);
    }
    #endregion

    #region 零费BOSS
    
    /// <summary>
    /// buff按钮炮塔飞UI引导
    /// </summary>
    private void ShowBossShuXingBtnGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showBossShuXingBtnGuideQuanQuan?.Invoke(show);
    }
    
    /// <summary>
    /// 点击关闭炮塔属性页面飞UI引导
    /// </summary>
    private void ShowCloseBossShuXingWindowGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showCloseBossShuXingWindowGuideQuanQuan?.Invoke(show);
    }
    
    /// <summary>
    /// 重置按钮炮塔飞UI引导
    /// </summary>
    private void ShowResetShuXingBtnGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showResetShuXingBtnGuideQuanQuan?.Invoke(show);
    }

    /// <summary>
    /// 重置属性页面返回按钮飞UI引导
    /// </summary>
    private void ShowResetShuXingWindowReturnGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    
	    this.showResetShuXingWindowReturnGuideQuanQuan?.Invoke(show);
    }

    /// <summary>
    /// 挑战按钮炮塔飞UI引导
    /// </summary>
    private void ShowTiaoZhanBossBtnGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showTiaoZhanBossBtnGuideQuanQuan?.Invoke(show);
    }
    
    /// <summary>
    /// 击败BOSS后返回按钮飞UI引导
    /// </summary>
    private void ShowKillBossReturnBtnGuideQuanQuan(bool show = true)
    {
	    if (!this.IsInGuide)
		    return;
	    
	    this.showKillBossReturnBtnGuideQuanQuan?.Invoke(show);
    }

    #endregion

    #region 点击任意引导


    /// <summary>
    /// 倒计时战斗UI引导完成后调用
    /// </summary>
    public void OnZBDaoJiShiDone(Action onGuideFinish)
    {
	    // Called when the Boss countdown finishes. It hides the challenge highlight, moves to
	    // TapScreenGuide and keeps onGuideFinish to run when that step's dialog finishes.
	    if (!this.IsInGuide)
		    return;
	    
	    ShowTiaoZhanBossBtnGuideQuanQuan(false);
	    
	    this.CurGuideSet = GuideStepType.TapScreenGuide;
	    OnFinishTapScreenGuide = onGuideFinish;
        
	    this.ShowGuideWindow();
    }

    /// <summary>
    /// Only raises the return-button highlight; the step advances when that press reports
    /// RewardGuide.
    /// </summary>
    public void OnKillBoss()
    {
	    if (!this.IsInGuide)
		    return;
	    
	    ShowKillBossReturnBtnGuideQuanQuan(true);
    }
    

    #endregion
    
    #endregion
}
