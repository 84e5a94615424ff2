/*
 * Panda variant of the bag sale page, paired with SongJinDuManager. It fills the tips window and
 * the six progress views with the Panda part ids and pose. It wires both bag items to the shared
 * purchase and low-balance handlers and dresses the role model with ShanZhi set 16.
 */
using System;
using BrireRel;
using UnityEngine;

public class XiongMaoSaleManager : AbsBagSaleManager<SongJinDuManager>
{
    [SerializeField]
    private XiongMaoXianGouBagSaleItemUIViewUIViewModel XianGouBag;
    [SerializeField]
    private XiongMaoBagSaleItemUIViewModel NormalBag;

    public override void InitXiongMaoSalePage(Action refreshDianQuanCount, Action setBackBtnToCloseMarket, Action onBuySuccess)
    {
        base.InitXiongMaoSalePage( refreshDianQuanCount,  setBackBtnToCloseMarket,  onBuySuccess);
        tipsWindow.InitTipWindow(BagShopType.Panda);
        // These run after the base init, so these results replace the default false flags for the
        // six pieces.
        isFinishTouJinDu = TouJinDu.InitData(mShanZhiManager.GetPartDataByPartId("h00_16"));
        isFinishYiJinDu = YiJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e16_0"));
        isFinishShouJinDu = ShouJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e16_1")); 
        isFinishKuJinDu = KuJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e16_2"));
        isFinishXieJinDu = XieJinDu.InitData(mShanZhiManager.GetPartDataByPartId("e16_3"));
        isFinishZiTaiJinDu = ZiTaiJinDu.InitData(mShanZhiManager.GetShanZhiZiTaiConfig("Pose_e16"));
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
    /// Purchase counts are refreshed first, then the base re-reads the piece views. The milestone
    /// progress is not re-read on a claim.
    /// </summary>
    protected override void OnLingQuSongBag()
    {
        XianGouBag.RefreshGouMaiCiShu();
        NormalBag.RefreshGouMaiCiShu();
        base.OnLingQuSongBag();
    }

    protected override  void InitRoleModel()
    {
        roleModelController.InitRoleModelController(RefreshRoleEquip);
    }

    /// <summary>
    /// Passed to InitRoleModelController as a callback. Because it is async void, the skin call
    /// waits for SetRoleShanZhi but the caller does not.
    /// </summary>
    private async void RefreshRoleEquip()
    {
        int characterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService()
            .GetDefaultCharacterID();
        ShanZhiData data = mShanZhiManager.GetShanZhiData(16);
        await roleModelController.SetRoleShanZhi(data.PartDataList, characterId, false);
        roleModelController.SetRoleSkin(mRoleService.GetCharacterDefaultLuFei(""), "","", "","");
    }

    /// <summary>
    /// Applies Pose_e16 to the parts of set 16, the same set RefreshRoleEquip dresses.
    /// </summary>
    public void ShowZiTai()
    {
        roleModelController.ChangeZiTai("Pose_e16",mShanZhiManager.GetShanZhiData(16).PartDataList);
    }
}
