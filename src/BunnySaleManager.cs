/*
 * Bunny variant of the bag sale page, paired with BunnySongJinDuManager. It fills the tips window
 * and the six progress views with the Bunny part ids and pose. It wires both bag items to the
 * shared purchase and low-balance handlers and dresses the role model with ShanZhi set 3.
 */
using System;
using BrireRel;
using UnityEngine;

public class BunnySaleManager : AbsBagSaleManager<BunnySongJinDuManager>
{
    [SerializeField]
    private BunnyXianGouBagSaleItemUIViewUIViewModel XianGouBag;
    [SerializeField]
    private BunnyBagSaleItemUIViewModel NormalBag;

    public override void InitXiongMaoSalePage(Action refreshDianQuanCount, Action setBackBtnToCloseMarket, Action onBuySuccess)
    {
        base.InitXiongMaoSalePage( refreshDianQuanCount,  setBackBtnToCloseMarket,  onBuySuccess);
        tipsWindow.InitTipWindow(BagShopType.Bunny);
        // These run after the base init, so their InitData results overwrite the default false
        // flags. Each result says whether that piece is finished.
        isFinishTouJinDu = TouJinDu.InitData(mShanZhiManager.GetPartDataByPartId("h00_3"));
        isFinishYiJinDu = YiJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e03_0"));
        isFinishShouJinDu = ShouJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e03_1")); 
        isFinishKuJinDu = KuJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e03_2"));
        isFinishXieJinDu = XieJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e03_3"));
        isFinishZiTaiJinDu = ZiTaiJinDu.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e03"));
        XianGouBag.InitPandaBagSaleData(OnBuyPandaDaiZiSuccess, OnDianQuanBuZu);
        NormalBag.InitPandaBagSaleData(OnBuyPandaDaiZiSuccess, OnDianQuanBuZu);
    }

    protected override void OnBuyPandaDaiZiSuccess()
    {
        base.OnBuyPandaDaiZiSuccess();
        XianGouBag.RefreshGouMaiCiShu();
        NormalBag.RefreshGouMaiCiShu();
    }

    /// <summary>
    /// Purchase counts on both bags are refreshed before the base refreshes the piece progress
    /// views.
    /// </summary>
    protected override void OnLingQuSongBag()
    {
        XianGouBag.RefreshGouMaiCiShu();
        NormalBag.RefreshGouMaiCiShu();
        base.OnLingQuSongBag();
    }

    protected override  void InitRoleModel()
    {
        roleModelController.InitRoleModelController(RefreshRoleZiTai);
    }

    /// <summary>
    /// Being async void and passed as the controller's callback, this is not awaited by its caller.
    /// The skin is set only after SetRoleShanZhi has completed.
    /// </summary>
    private async void RefreshRoleZiTai()
    {
        int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService()
            .GetDefaultCharacterID();
        ShanZhiData data = mShanZhiManager.GetShanZhiData(3);
        await roleModelController.SetRoleShanZhi(data.PartDataList, characterId, false);
        roleModelController.SetRoleSkin(mRoleService.GetCharacterDefaultLuFei(""), "","", "","");
    }

    /// <summary>
    /// Uses the same set 3 parts that RefreshRoleZiTai dresses, with the Pose_e03 pose.
    /// </summary>
    public void ShowZiTai()
    {
        roleModelController.ChangeZiTai("Pose_e03",mShanZhiManager.GetShanZhiData(3).PartDataList);
    }
}
