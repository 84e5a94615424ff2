/*
 * Base view model for one selectable FenJie item. IniteItem takes a FenJieItemShowData, looks up
 * part data for its SXSuiPianGoodID to set up a preview model, then pushes pinJie, count and state
 * to the view. The count goes through the CaiLiaoCount BindableProperty, which OnInite wires to
 * mUIView.SetCaiLiaoCount. OnInite must therefore run before counts change, or the view will not
 * follow them.
 */
using BrireRel;

public class FenJieXinPianItemViewModelBase<T> : ViewModeBase<T>
    where T : FenJieXinPianItemView
{
    /// <summary>
    /// Holds the SXSuiPianGoodID of the last item passed to IniteItem; it stays null until then.
    /// </summary>
    protected string _equipCaiLiaoID = null;
    protected FenJieItemState _itemState = FenJieItemState.CanChoose;

    protected override void OnInite()
    {
        CaiLiaoCount.AddEvent(mUIView.SetCaiLiaoCount, -1);
    }

    protected override void OnRest()
    {
    }

    protected BindableProperty<int> CaiLiaoCount = new BindableProperty<int>();

    /// <summary>
    /// IniteItem must be called after OnInite, because the count set here reaches the view only
    /// through the event that OnInite adds.
    /// </summary>
    protected void IniteItem(FenJieItemShowData ShowData)
    {
        _equipCaiLiaoID = ShowData.SXSuiPianGoodID;
        IniteItem_model(_equipCaiLiaoID);
        mUIView.SetItemPinJie(ShowData.pinJie);
        RefreshFenJieItemCount(ShowData.ShowCount);
        RefreshFenJieItemState(ShowData.ItemState);
    }

    static string S_luJin = "InGameCharacters/c00_";

    private void IniteItem_model(string EquipID)
    {
        IPartData AnalysPartData =
            JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(EquipID);
        // FaXing parts ignore their Locate data and get a fixed scale of 3 with a fixed offset and
        // rotation. Every other part type uses its own IconScale, IconPocation and IconAngles.
        if (AnalysPartData.PartType == ZBPartType.FaXing)
        {
            mUIView.IniteModel(AnalysPartData.PartPrefabPath, UnityEngine.Vector3.one * 3f,
                new UnityEngine.Vector3(0, 0, -30), new UnityEngine.Vector3(0, 30, 0));
        }
        else
        {
            mUIView.IniteModel(AnalysPartData.PartPrefabPath, AnalysPartData.Locate.IconScale,
                AnalysPartData.Locate.IconPocation, AnalysPartData.Locate.IconAngles);
        }
    }

    /// <summary>
    /// The state is cached in _itemState as well as shown, so subclasses can read the current state
    /// without asking the view.
    /// </summary>
    public void RefreshFenJieItemState(FenJieItemState ItemState)
    {
        _itemState = ItemState;
        mUIView.SetCaiLiaoState(ItemState);
    }

    public void RefreshFenJieItemCount(int ChoosCount)
    {
        CaiLiaoCount.Value = ChoosCount;
    }
}
