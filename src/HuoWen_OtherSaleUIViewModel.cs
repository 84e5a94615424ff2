/*
 * Decides which of the two extra sale entries are visible and pushes that into
 * HuoWen_OtherSaleUIView through two bindable flags. OnInite subscribes the view's toggles and
 * applies the current values once. AutoRefreshData recomputes the flags and asks the grid to lay
 * out again, and OnRest sets both flags to false.
 */
using BrireRel;
using UnityEngine;

public class HuoWen_OtherSaleUIViewModel : ViewModeBase<HuoWen_OtherSaleUIView>
{
    /// <summary>
    /// 是否需要显示 首冲礼包
    /// </summary>
    private BindableProperty<bool> mNeedShowShouChong = new BindableProperty<bool>(true, false);
    /// <summary>
    /// 是否需要显示 累充礼包
    /// </summary>
    private BindableProperty<bool> mNeedShowLeiChong = new BindableProperty<bool>(true, false);


    public override void AutoRefreshData()
    {
        // ShouChong is hidden only when the string that FaLaoHuHang.JieFaLaoZi returns for the
        // part's IsOwn equals the part's UniqueId followed by the fixed suffix; any other result
        // keeps it shown.
        IPartData data = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_66");
        string str = data.UniqueId + "_8888";
        string str2 = FaLaoHuHang.JieFaLaoZi(data.IsOwn);
        bool flag = str2.Equals(str);
        mNeedShowShouChong.Value = !flag;  // 设置首充按钮
        mNeedShowLeiChong.Value = true;
        // Showing or hiding children changes the grid's content, so the UIGrid is flagged to
        // reposition its items.
        gameObject.GetComponent<UIGrid>().repositionNow = true;
    }
    
    protected override void OnInite()
    {
        mNeedShowShouChong.AddEvent(mUIView.ShowShouChong, -1, false);
        mNeedShowLeiChong.AddEvent(mUIView.ShowLeiChong, -1, false);
        mUIView.ShowShouChong(mNeedShowShouChong.Value);
        mUIView.ShowLeiChong(mNeedShowLeiChong.Value);
    }
    
    protected override void OnRest()
    {
        mNeedShowShouChong.Value = false;
        mNeedShowLeiChong.Value = false;
    }
}
