/*
 * Drives a push button for opening blind boxes, showing its cost, box count and a chosen marker.
 * The generic base loads the open-box data for the subclass's OpenBoxType during initialisation
 * and binds the cost and chosen properties to the view, so later SetValue calls update the view.
 * The small-box subclass then decrypts the cost and box count from that data and writes them
 * straight to the view.
 */
using UnityEngine;
using BrireRel;

public class BlindBoxPushBtnUIView : BrireRel.ViewBase
{
    [SerializeField]
    UILabel labPushCost;
    [SerializeField]
    UILabel labGetBoxCount;
    [SerializeField]
    GameObject gobjChooseTag;

    public void SetLabPushCost(int cost)
    {
        labPushCost.SetTextEx(cost);
    }
    public void SetLabGetBoxCount(int boxCount)
    {
        labGetBoxCount.SetTextEx(boxCount);
    }
    public void ShowChooseTag(bool show)
    {
        gobjChooseTag.SetActiveEx(show);
    }
}

[RequireComponent(typeof(BlindBoxPushBtnUIView))]
public abstract class BlindBoxPushBtnUIViewModel<T> : BrireRel.ViewModeBase<T>, IBlindBoxPushBtnUIViewModel where T : BlindBoxPushBtnUIView
{
    /// <summary>
    /// Each change is pushed to SetLabPushCost once OnInite has added the handler.
    /// </summary>
    protected BindableProperty<int> costCoin = new BindableProperty<int>(true, 0);

    protected BindableProperty<bool> mOnChoose = new BindableProperty<bool>(true, false);

    public abstract OpenBoxType OpenBoxType { get; }

    protected BlindBoxShopOpenBoxData curOpenBoxData;

    protected BlindBoxServiceImpl mBlindBoxService
    { get { return JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService(); } }

    protected AudioService mAudioService
    { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }

    protected string UserHaveGameCoinCount
    {
        get { return mBlindBoxService.HuoQuMangHYouCount(); }
    }

    protected override void OnInite()
    {
        // Loaded before the bindings, so a subclass that calls base.OnInite first can read
        // curOpenBoxData right after it.
        curOpenBoxData = mBlindBoxService.GetJinxBlindBoxShopOpenBoxData(OpenBoxType);

        costCoin.AddEvent(mUIView.SetLabPushCost);
        mOnChoose.AddEvent(OnChangeChooseStatus);
    }

    protected virtual void OnChangeChooseStatus(bool onChoose)
    {
        mUIView.ShowChooseTag(onChoose);
    }

    /// <summary>
    /// Goes through the bound property, so OnChangeChooseStatus, or any override of it, shows or
    /// hides the tag.
    /// </summary>
    public void SetOnChoose(bool onChoose)
    {
        mOnChoose.SetValue(onChoose);
    }

    public virtual void RefreshBtn()
    {
    }
}


public class BlindBoxSmallPushBtnUIViewModel : BlindBoxPushBtnUIViewModel<BlindBoxPushBtnUIView>
{
    public override OpenBoxType OpenBoxType
    {
        get { return OpenBoxType.Small; }
    }

    protected override void OnInite()
    {
        // Must run first: it fills curOpenBoxData, which the decrypts below read.
        base.OnInite();

        // If DecrypToInt invokes this lambda, the lambda reports the raw stored string through
        // ShowYouCHEATme.
        int cost = curOpenBoxData.OpenCost.DecrypToInt(
            () =>
            {
                GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===SetOpenCostLab===" + curOpenBoxData.OpenCost);
            }
            );

        mUIView.SetLabPushCost(cost);

        int boxCount = curOpenBoxData.BoxCount.DecrypToInt(
            () =>
            {
                GameGate.sharedInstance.ShowYouCHEATme("JinxBlindBoxShopBoxPage===SetOpenCostLab===" + curOpenBoxData.OpenCost);
            }
            );

        mUIView.SetLabGetBoxCount(boxCount);
    }
}
