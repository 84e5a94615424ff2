/*
 * Wraps a tool slot view together with its bomb tool data and a click callback. SetToolConfig must
 * run before RefreshAtkUp, because it creates the data object that RefreshAtkUp reads. Count
 * changes go through a bindable property whose event, registered in OnInite, forwards each value
 * to the view's SetLabCount.
 */
using BrireRel;
using UnityEngine;

public class HolidayBossToolItemMode: ViewModeBase<HolidayBossToolItem>
{
    private BindableProperty<int> tempItemCount = new BindableProperty<int>(true);
    private System.Action<HolidayBossToolItemMode> mOnClickItem;

    #region BindableProperty

    private HolidayBossBombToolData bombToolData;

    public HolidayBossBombToolData BombToolData
    {
        get { return bombToolData; }
        private set { bombToolData = value; }
    }
    #endregion

    protected override void OnInite()
    {
        mUIView.ShowGuideQuanQuan(false);
        tempItemCount.AddEvent(mUIView.SetLabCount);
    }

    public void SetToolConfig(HolidayBossBombToolConfig config)
    {
        BombToolData =  new HolidayBossBombToolData(config);
        // Gets the icon sprite name by looking up the config's goods ID in the goods config
        // singleton.
        mUIView.SetItemIcon(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.ToolGoodsID).spriteName);
    }

    public void SetOnClickCallBack(System.Action<HolidayBossToolItemMode> onClickItem)
    {
        mOnClickItem = onClickItem;
    }
    private void ClickItem()
    {
        mOnClickItem?.Invoke(this);
    }

    public void RefreshItemCount(int count)
    {
        tempItemCount.Value = count;
    }
    public void SetItemCount(int count)
    {
        tempItemCount.Value = count;
    }

    /// <summary>
    /// Recomputes the status against the given boss property. It then shows the up indicator only
    /// for KeZhi and the down indicator only for BeiKeZhi; any other status hides both.
    /// </summary>
    public void RefreshAtkUp(BossProperty bossProperty)
    {
        BombToolData.RefreshKeZhiStatus(bossProperty);
        mUIView.ShowGobjAtkUp(BombToolData.GetCurKeZhiStatus() == KeZhiStatus.KeZhi);
        mUIView.ShowGameAtkDown(BombToolData.GetCurKeZhiStatus() == KeZhiStatus.BeiKeZhi);
    }

    public void ShowGuideQuanQuan(bool show)
    {
        mUIView.ShowGuideQuanQuan(show);
    }
}
