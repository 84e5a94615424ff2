/*
 * A preview panel that steps through linked lists of configs, the normal YuLanConfigs or
 * UpYuLanConfigs, and shows each entry's name, PinJie, BGM, GaiLvUp countdown and model through
 * the bound view. InitYuLanModel must run first: it wires the bonus label, the BGM and try-on
 * callbacks, and a destroy hook. RefreshData jumps to the first node of a PinJie and redraws at
 * the origin. ChangeToNext and ChangeToPrevious walk to a showable node, offset the model 100
 * units sideways and slide it in after the async refresh. IsOnMove blocks further steps until that
 * refresh finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using Object = UnityEngine.Object;


public abstract class HeiDongYuLanModelBase<T, TView> : ViewModeBase<TView>, IHeiDongYuLanModel where T : IHeiDongYuLanConfig
    where TView: HeiDongYuLanModelUIBase
{
    [SerializeField] protected Transform ModelParent;
    protected GameObject mModel;
    /// <summary>
    /// Duration handed to MoveInModel when the model slides back in after a step.
    /// </summary>
    private readonly float MoveModelUseTime = 0.12f;
    //外部输入的剩余加成数据
    protected BindableProperty<float> CurUIFenShuJiaCheng = new BindableProperty<float>(true, 0);
    /// <summary>
    /// Set when a step starts and cleared only at the end of StartChangeModel, so clicks made while
    /// the model loads are ignored.
    /// </summary>
    private bool IsOnMove;
    
    protected abstract HeiDongYuLanLinkedList<T> YuLanConfigs { get; }
    protected abstract HeiDongYuLanLinkedList<T> UpYuLanConfigs { get; }
    /// <summary>
    /// Must be set through RefreshData before stepping, because ChangeToNext and ChangeToPrevious
    /// read it with no null check.
    /// </summary>
    protected HeiDongYuLanLinkedListNode<T> CurYuLanConfigNode;
    protected HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    private Coroutine ChangeModelCoroutine;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private Action<string, float> mChangeBgm;
    private string mBeforeAudioName;
    protected Action<Dictionary<ZBPartType, IPartData>, ZuoLuoData, string, Action> mTryWeapon;

    public virtual void InitYuLanModel(Action<string, float> changeBgm,
        Action<Dictionary<ZBPartType, IPartData>, ZuoLuoData, string, Action> tryWeapon)
    {
        CurUIFenShuJiaCheng.AddEvent(mUIView.SetLabMutiple);
        this.mChangeBgm = changeBgm;
        mTryWeapon = tryWeapon;
        mUIView.SetModelPosition(new Vector3(0, 0, 0));
        //执行销毁时的相关逻辑
        HeiDongEventManager.RegisterOnDestroyEvent(OnDestroyEvent);
    }

    /// <summary>
    /// Drops the countdown handler that SetGaiLvUp may have registered on the static manager.
    /// </summary>
    private void OnDestroyEvent()
    {
        HeiDongDataManager.UnregisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
    }

    public virtual void CloseYuLan()
    {
        StopMoveCoroutine();
        mUIView.SetModelPosition(new Vector3(0, 0, 0));
    }

    public void ShowYuLan()
    {
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// With no UpYuLanConfigs it returns false, and C is only a filler for the out value.
    /// </summary>
    public bool TryOpenGaiLvUpYuLan(out ItemPinJie pinJie)
    {
        if (UpYuLanConfigs == null)
        {
            pinJie = ItemPinJie.C;
            return false;
        }

        var configNode = UpYuLanConfigs.GetFirst();
        pinJie = configNode.PinJie;
        return true;
    }

    public bool CheckHaveGaiLvUpDataByPinJie(ItemPinJie pinJie, bool isGaiLvUp)
    {
        var dataList = isGaiLvUp ? UpYuLanConfigs : YuLanConfigs;
        return dataList != null && dataList.GetFirst(pinJie) != null;
    }
    
    /// <summary>
    /// Stops any slide and resets to the origin before showing the PinJie's first node; the refresh
    /// task is not awaited here.
    /// </summary>
    public void RefreshData(ItemPinJie pinJie, bool isGaiLvUp)
    {
        var dataList = isGaiLvUp ? UpYuLanConfigs : YuLanConfigs;
        // GetFirst can yield null, so callers can test with CheckHaveGaiLvUpDataByPinJie first.
        var configNode = dataList.GetFirst(pinJie);
        StopMoveCoroutine();
        mUIView.SetModelPosition(new Vector3(0, 0, 0));
        CurYuLanConfigNode = configNode;
        RefreshCurData();
    }

    public void ChangeToNext(Action<ItemPinJie> onDataChanged)
    {
        if (IsOnMove)
        {
            return;
        }
        var nextNode = CurYuLanConfigNode.Next;
        var curTicks = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
        // The walk ends at a showable node, at null in an open list, or back at the current node;
        // in a circular list of three where neither other node passes CheckCanShow, the current
        // node is chosen again and its model reloads.
        while (nextNode != null && nextNode != CurYuLanConfigNode && !nextNode.CheckCanShow(curTicks))
        {
            nextNode = nextNode.Next;
        }
        if (nextNode != null)
        { 
            IsOnMove = true;
            CurYuLanConfigNode = nextNode;
            onDataChanged?.Invoke(CurYuLanConfigNode.PinJie);
            ChangeModel(true);
        }
    }

    public void ChangeToPrevious(Action<ItemPinJie> onDataChanged)
    {
        if (IsOnMove)
        {
            return;
        }
        // Same walk as ChangeToNext but over Previous links; passing false makes the model enter
        // from the left.
        var preNode = CurYuLanConfigNode.Previous;
        var curTicks = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
        while (preNode != null && preNode != CurYuLanConfigNode && !preNode.CheckCanShow(curTicks))
        {
            preNode = preNode.Previous;
        }
        if (preNode != null)
        {
            IsOnMove = true;
            CurYuLanConfigNode = preNode;
            onDataChanged?.Invoke(CurYuLanConfigNode.PinJie);
            ChangeModel(false);
        }
    }

    private void ChangeModel(bool ClickRight)
    {
        StartChangeModel(ClickRight);
        
    }

    private void StopMoveCoroutine()
    {
        if (ChangeModelCoroutine != null)
        {
            StopCoroutine(ChangeModelCoroutine);
        }
    }

    /// <summary>
    /// Restarts the entry sound, places the model at x = 100 (right click) or -100, awaits the new
    /// data and model, then slides it in and unlocks stepping.
    /// </summary>
    private async void StartChangeModel(bool ClickRight)
    {
        mAudioService.StopAudio("SFX_TaskIn");
        mAudioService.PlaytAudio("SFX_TaskIn", 0.6f);
        var targetLocalPosition = ClickRight
            ? new Vector3(100, 0, 0)
            : new Vector3(-100, 0, 0);
        // The offset is applied before loading, so the new model first appears to the side.
        mUIView.SetModelPosition(targetLocalPosition);
        await RefreshCurData();
        mUIView.MoveInModel(MoveModelUseTime);
        IsOnMove = false;
    }

    /// <summary>
    /// Labels and BGM update at once, and the task completes only when the subclass's SetCurModel
    /// does; overrides that await base keep that order.
    /// </summary>
    protected virtual async Task RefreshCurData()
    {
        mUIView.SetLabModelName(CurYuLanConfigNode.Value.YuLanName);
        mUIView.SetLabPinJie(CurYuLanConfigNode.Value.PinJie);
        mChangeBgm?.Invoke(CurYuLanConfigNode.Value.BgmName, CurYuLanConfigNode.Value.BgmVo);
        SetGaiLvUp(CurYuLanConfigNode.Value);
        await SetCurModel(CurYuLanConfigNode.Value);
    }

    protected void PlayAudoi(string audioName, float audioVo)
    {
    }

    private void ChangeBgm(string audioName, float audioVo)
    {
        mChangeBgm?.Invoke(audioName, audioVo);
    }
    
    protected abstract Task SetCurModel(T config);
    public abstract void ShowNotPinJieTips(bool isGaiLvUp);
    public abstract void ShowNotGaiLvUpTips();

    /// <summary>
    /// Only IsUp entries listen for end-time updates; any other entry unsubscribes and hides the
    /// countdown at once.
    /// </summary>
    private void SetGaiLvUp(T config)
    {
        if (config.IsUp)
        {
            HeiDongDataManager.RegisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
        }
        else
        {
            HeiDongDataManager.UnregisterHeiDongGaiLvUpEndTimeEvent(OnChangeGaiLvUpEndTime);
            mUIView.ShowGaiLvUp(false);
        }
    }

    /// <summary>
    /// A null end time hides the countdown; a value shows it and sets the timer to that time.
    /// </summary>
    private void OnChangeGaiLvUpEndTime(DateTime? endTime)
    {
        if (endTime.HasValue)
        {
            mUIView.ShowGaiLvUp(true);
            mUIView.SetGaiLvUpDaoJiShi(endTime.Value);
        }
        else
        {
            mUIView.ShowGaiLvUp(false);
        }
    }
}
