/*
 * Fills one reward slot from a MakeUpSaleRewardConfig and keeps a local ShowChange flag that
 * decides which of the two display objects is visible. SetRewardItem seeds the flag from the saved
 * change state, and ClickChangeBtn flips it.
 */
using BrireRel;

public class MakeUpSaleRewardItemUIViewModel : ViewModeBase<MakeUpSaleRewardItemUIView>
{
    private bool ShowChange;

    public void SetRewardItem(MakeUpSaleRewardConfig config, bool changeState)
    {
        // 根据id读取物品
        var item = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(config.MakeUpId);
        mUIView.SetMakeUpIcon(item.SpriteIcon);

        // Only eye shadow, eyeball and mouth set a type badge; any other detail type leaves the
        // sprite as it was.
        switch (item.DetailType)
        {
            case LuFeiDetailType.EyeShadow:
                mUIView.SetRewardType("a1-yanying");
                break;
            case LuFeiDetailType.EyeBall:
                mUIView.SetRewardType("a1-eyesBall");
                break;
            case LuFeiDetailType.Mouth:
                mUIView.SetRewardType("a1-mouth");
                break;
        }


        mUIView.SetChangeCount(config.ChangeCount);
        mUIView.ShowChangeBtn(changeState);
        mUIView.SetOwnState(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailIsOwn(config.MakeUpId));

        ShowChange = changeState;
        CheckShowChange();
    }

    public void ClickChangeBtn()
    {
        ShowChange = !ShowChange;
        CheckShowChange();
    }

    /// <summary>
    /// The normal and change objects are toggled opposite to each other, so one is shown and the
    /// other hidden.
    /// </summary>
    private void CheckShowChange()
    {
        mUIView.ShowNormalObj(!ShowChange);
        mUIView.ShowChangeObj(ShowChange);
    }
}
