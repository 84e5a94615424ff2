/*
 * Plays a voice line for each countdown second and stores the number in a bindable property.
 * Setting that property updates the big countdown labels, and then the view is shown.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameBigDaoShuView))]
public class GameBigDaoShuViewModel : ViewModeBase<GameBigDaoShuView>
{
    private BindableProperty<int> DaoShuTimes = new BindableProperty<int>(false, 0);

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    #region 实现基类方法

    public override void AutoRefreshData()
    {

    }

    protected override void OnInite()
    {
        HideView();
        // After this binding, every new Value is passed to SetDaoShuLab.
        DaoShuTimes.AddEvent(mUIView.SetDaoShuLab, -1, false);
    }

    protected override void OnRest()
    {

    }

    #endregion


    public void ShowDaoShu(int DaoJishi)
    {


        // The clip name is "TimeVo" plus the number, so 3 plays "TimeVo3".
        mAudioService.PlaytAudio("TimeVo" + DaoJishi.ToString(), 1f, false);
        DaoShuTimes.Value = DaoJishi;
        ShowView(true);

    }
}
