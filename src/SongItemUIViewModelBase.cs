/*
 * Abstract view model for one item in the panda song list. A subclass fills songData,
 * mOnLingQuCallback and the target points in SetPandaSongData, then works out a status in
 * RefreshSongStatus and passes it to SetPandaSongStatus for display; OnBuySuccess runs the stored
 * callback.
 */
using System;
using LitJson;

[UnityEngine.RequireComponent(typeof(XiongMaoSongItemUIView))]
public abstract class SongItemUIViewModelBase : BrireRel.ViewModeBase<XiongMaoSongItemUIView>
{
    /// <summary>
    /// 套装数据
    /// </summary>
    protected PandaSongData songData;

    protected Action mOnLingQuCallback;
    protected int uiDangQianMuBiaoJiFen;

    /// <summary>
    /// Looked up through the factory on every access rather than cached.
    /// </summary>
    protected PandaSaleDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
        }
    }

    /// <summary>
    /// 设置套装数据
    /// </summary>
    /// <param name="data"></param>
    public abstract bool SetPandaSongData(PandaSongData data, Action onLingQuCallback);

    /// <summary>
    /// Done shows the got marker and CanGet shows the red point, so NotGet hides both.
    /// </summary>
    protected void SetPandaSongStatus(XiongMaoSongStatus status)
    {
        mUIView.ShowGobjGot(status == XiongMaoSongStatus.Done);
        mUIView.ShowRedPoint(status == XiongMaoSongStatus.CanGet);
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    public abstract bool RefreshSongStatus();

    protected void OnBuySuccess()
    {
        if (mOnLingQuCallback != null)
            mOnLingQuCallback();
    }
    /// <summary>
    /// 点击领取
    /// </summary>
    protected abstract void ClickLingQu();
}
