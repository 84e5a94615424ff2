/*
 * Base logic for a page's view model: on init it sets the view to the pad layout or to the stored
 * open state, initializes huoBiManager and hooks the score-multiple widget's click to the
 * XinZBManager. Services are fetched from the shared factory on each access rather than cached.
 * isOpenList and the list tween listMover are the shared state that subclasses drive through
 * ChangeOpenList and MoveListX. SetXinZBManager has to be called before the multiple widget is
 * clicked or ShowZiPaiPage is used, since both call into myManager.
 */
using System;
using UnityEngine;
using DG.Tweening;
using BrireRel;

public abstract class ZBPageUIViewModelBase<TView> : ViewModeBase<TView> where TView : ZBPageUIViewBase
{
    [SerializeField]private ZBHuoBiManager huoBiManager;

    /// <summary>
    /// Read once when the instance is created, so later changes to IpxConfigData.isDaYuIpad are not
    /// seen.
    /// </summary>
    protected bool isPad = IpxConfigData.isDaYuIpad;
    protected JinxUserInfoService userInfoService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService(); } }
    protected HuoBiDataService HuoBiDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService(); } }
    protected AudioService audioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    protected QuaviRiaDataService gameDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService(); } }

    protected ITimeService gmTime { get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); } }

    protected GameStatisticsService gameStatisticsService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
        }
    }
    protected INewbieGuideService newbieGuideService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService();
        }
    } //新手指引

    protected ShanZhiManager mShanZhiManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }
	
	[SerializeField]
    private ZBScoreMultipleUIViewModel scoreMultipleVM;
	
	/// <summary>
	/// On pad this always reads true; the setter still stores into _isOpenList, which takes effect
	/// only off pad.
	/// </summary>
	protected bool isOpenList
    {
        get
        {
            return isPad || _isOpenList;
        }
        set
        {
            _isOpenList = value;
        }
    }

    private Tweener listMover;

    private bool _isOpenList;

    protected XinZBManager myManager;

    protected bool IsShowingDetail;

    protected override void OnInite()
    {
        base.OnInite();

        if (isPad)
        {
            mUIView.SetIsPadStatus();
        }
        else
        {
            mUIView.SetOpenStatus(isOpenList);
        }
        huoBiManager.InitHuoBiManager();
		
		scoreMultipleVM.InitScoreMultiple(OnClickMultiple);
    }

    protected virtual void OnDestroy()
    {
        if (listMover.IsActive() && listMover.IsPlaying())
        {
            listMover.Kill();
        }
    }

    public void SetXinZBManager(XinZBManager manager)
    {
        myManager = manager;
    }
	
	public void SetTotalEquipmentMultiple(int beforeMultiplier)
    {
        scoreMultipleVM.SetScoreMultiple(beforeMultiplier);
    }

    protected virtual void OnClickOpenList()
    {
        ChangeOpenList(true, true);
    }

    protected void OnClickCloseList()
    {
        ChangeOpenList(false, true);
    }

    /// <summary>
    /// Empty here; subclasses override it to move the list, with canAudio and onFinishMove left for
    /// them to handle.
    /// </summary>
    protected virtual void ChangeOpenList(bool isOpen, bool canAudio, Action onFinishMove = null)
    {

    }
	
	public void UpScoreMultiplierByAnima(int _upScoreMultiplier, Action onFinish)
	{
		scoreMultipleVM.TweenAddScoreMultiple(_upScoreMultiplier, onFinish);
	}

    protected void StartUpScoreMultiplierNotAnima(float _upScoreMultiplier)
    {
        // Converts a fraction to whole percent: 1.5 becomes 150, and 0.125 gives 12.5, which
        // Mathf.RoundToInt rounds to the even 12.
        scoreMultipleVM.AddScoreMultiple(Mathf.RoundToInt(_upScoreMultiplier * 100));
    }
	
	
    private void OnClickMultiple()
    {
        myManager.ShowTotalMutiPleDetailPage();
    }

    protected void MoveListX(Transform targetList, float start, float target, float time, Action onComplete = null)
    {
        Vector3 beforeload = targetList.localPosition;
        // Snaps x to start while keeping y and z, before the new tween is created.
        targetList.localPosition = new Vector3(start, beforeload.y, beforeload.z);
        // A move still playing is completed rather than killed, so it reaches its target and its
        // onComplete runs.
        if (listMover != null && listMover.IsActive() && listMover.IsPlaying())
        {
            listMover.Complete();
        }
        listMover = targetList.DOLocalMoveX(target, time).OnComplete(() =>
        {
            if (onComplete != null)
                onComplete();
        });
    }
	
	public void ShowZiPaiPage()
	{
		myManager.ShowZiPaiPage();
	}
}
