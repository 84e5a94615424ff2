/*
 * Shows a popup with a posed role model and offers either a shop button or a reward-claim button,
 * depending on whether the player has paid real money and already owns the sale package.
 * ShowWindow awaits the one-time model setup, then stores two callbacks from args and looks up the
 * package. A successful claim marks the sale owned, hands its rewards to the chest reward page,
 * and closes the window only when that page closes. CloseWindow destroys the object, so each show
 * needs a fresh instance.
 */
using System.Threading.Tasks;
using UnityEngine;

public class ShouChongWindowManager : WindowManagerBase
{
    [SerializeField] private GameObject goBtn;
    [SerializeField] private GameObject getBtn;
    [SerializeField] private RoleModelControllerBase roleModelController;


    private ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    private RoleService mRoleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();

    private System.Action mOnClickGoShop;
    private System.Action mOnGetRewardSuccess;
    private JinxMarketLiBaoData liBaoData;

    private bool isInit;

    /// <summary>
    /// Being async void, callers cannot await this. args[0] and args[1] must both be Actions or the
    /// casts throw. liBaoData is assigned only after the model has finished loading.
    /// </summary>
    public override async void ShowWindow(System.Action onCloseWindow, params object[] args)
    {
        await InitRoleModel();

        base.ShowWindow(onCloseWindow, args);
        mOnClickGoShop = (System.Action)args[0];
        mOnGetRewardSuccess = (System.Action)args[1];

        liBaoData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID("Zombie");
    }

    public async Task InitRoleModel()
    {
        // The flag is set before the first await, so a second call made while loading is still
        // running returns at once instead of starting another setup.
        if (isInit)
        {
            return;
        }

        isInit = true;
        await roleModelController.InitRoleModelController();

        int itemID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        //init
        ShanZhiData shanZhiData = mShanZhiManager.GetShanZhiData(29);
        await roleModelController.SetRoleShanZhi(shanZhiData.PartDataList, itemID, false);
        roleModelController.SetRoleSkin(mRoleService.GetLuFeiData("k000"));

        // The pose is applied last, after the parts and skin are in place, and reuses the same
        // part list.
        roleModelController.ChangeZiTai("Pose_e29", shanZhiData.PartDataList);
    }

    /// <summary>
    /// Both buttons show only when canShowBtn is true and the sale is not yet owned. In that case a
    /// player who has paid sees getBtn, and any other player sees goBtn. Otherwise both are hidden.
    /// </summary>
    public void RefreshBtnShow(bool canShowBtn)
    {
        if (canShowBtn && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .GetMarketSaleisOwn(liBaoData.SaleID))
        {
            bool isPayMoney = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetPlayerIsPayRealMoney();
            BrireRel.UIViewEx.SetActiveEx(goBtn, !isPayMoney);
            BrireRel.UIViewEx.SetActiveEx(getBtn, isPayMoney);
        }
        else
        {
            BrireRel.UIViewEx.SetActiveEx(goBtn, false);
            BrireRel.UIViewEx.SetActiveEx(getBtn, false);
        }
    }

    private void GoShopBuyDianQuan()
    {
        //计费点充值
        CloseWindow();
        mOnClickGoShop?.Invoke();
    }


    private void ClickGetReward()
    {
        // A claim needs the package to be found, not yet owned, and the player to have paid. If
        // any of these fails, the click falls through to the shop path.
        if (liBaoData != null && !JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .GetMarketSaleisOwn(liBaoData.SaleID) &&
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerIsPayRealMoney())
        {
            // The window is hidden, not closed, and ownership is recorded before the reward page
            // opens. GetRewardSuccess closes it later through the page's close callback.
            BrireRel.UIViewEx.SetActiveEx(gameObject, false);
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .SetMarketSaleisOwn(liBaoData.SaleID, true);
            BrireRel.UIViewEx.SetActiveEx(getBtn, false);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(liBaoData.SaleRewardlist);
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(GetRewardSuccess);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        }
        else
        {
            GoShopBuyDianQuan();
        }
    }

    private void GetRewardSuccess()
    {
        CloseWindow();
        mOnGetRewardSuccess?.Invoke();
    }


    public override void CloseWindow()
    {
        base.CloseWindow();
        Destroy(gameObject);
    }
}
