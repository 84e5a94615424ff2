/*
 * Drives the in-battle loot bar, with one counter view model per loot type under a grid parent.
 * Awake activates every child and hides its counter. InitZhanLiPinManager sets the event coin and
 * chest icons from the config of the current battle mode. SetZhanLiPinRewardCount reveals a
 * counter the first time its loot gets a positive count, then keeps it updated.
 * ChangeZhanLiPinUIState swaps icons and tints for fever time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhanLiPinUIManager : MonoBehaviour
{
    [SerializeField] ZhanLiPinItemViewModel CoinVM;

    [SerializeField] ZhanLiPinItemViewModel DiamondVM;

    [SerializeField] ZhanLiPinItemViewModel FeverChestVM;

    [SerializeField] ZhanLiPinItemViewModel YuRenCoinVM;

    [SerializeField] ZhanLiPinItemViewModel HuShiChestVM;

    [SerializeField] ZhanLiPinItemViewModel HuoDongCoinVM;

    [SerializeField] ZhanLiPinItemViewModel HuoDongChestVM;

    [SerializeField] ZhanLiPinItemViewModel HuoDongCoin2VM;

    [SerializeField] ZhanLiPinItemViewModel DuiHuanEventChestVM;

    [SerializeField] GameObject ZhanLiPinViewPaPa;

    [SerializeField] UIGrid ZhanLiPinPaiXuGrid;

    /// <summary>
    /// Loot types already revealed, keyed by the enum name. It is only reset in RestAllChildView,
    /// so this class never hides a counter again once it is revealed.
    /// </summary>
    Dictionary<string, ZhanLiPinItemViewModel> DicZhanLiPinOwnType = new Dictionary<string, ZhanLiPinItemViewModel>();


    /// <summary>
    /// Read on each access rather than cached; the same holds for the two mode properties below.
    /// </summary>
    private Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }

    private GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
        }
    }

    private GameBattleMode CurBattleModel
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
        }
    }


    void Awake()
    {
        RestAllChildView();
    }

    /// <summary>
    /// 初始化战利品UI状态
    /// </summary>
    public void InitZhanLiPinManager()
    {
        GoodsInfo HuoBiCofig = null;
        GoodsInfo HuoBiCofig2 = null;
        GoodsInfo ChestConfig = null;
        // Only BaZi supplies a second event coin. Modes not listed leave all three configs null,
        // and a null config leaves that counter's icon unchanged.
        switch (CurBattleModel)
        {
            case GameBattleMode.BaZi:
                HuoBiCofig = curPlay.ingamedatamanager.mDaBaInGameConfig.GetHuoBiGoodsInfo();
                HuoBiCofig2 = curPlay.ingamedatamanager.mDaBaInGameConfig.GetHuoBi2GoodsInfo();

                ChestConfig = curPlay.ingamedatamanager.mDaBaInGameConfig.GetChestGoodsInfo();
                break;
            case GameBattleMode.WenHaoXiangZi:
                HuoBiCofig = curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo();

                ChestConfig = curPlay.ingamedatamanager.mWenHaoXiangZiInGameConfig.GetChestGoodsInfo();
                break;
            case GameBattleMode.BuLang:
                HuoBiCofig = curPlay.ingamedatamanager.mBuLangInGameConfig.GetHuoBiGoodsInfo();

                ChestConfig = curPlay.ingamedatamanager.mBuLangInGameConfig.GetChestGoodsInfo();
                break;
            case GameBattleMode.GoodBadBuLang:
                HuoBiCofig = curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo();

                ChestConfig = curPlay.ingamedatamanager.mGoodBadBuLangInGameConfig.GetChestGoodsInfo();
                break;
            case GameBattleMode.WuSuoPu:
                HuoBiCofig = curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGoodsInfo();

                ChestConfig = curPlay.ingamedatamanager.mWuSuoPuInGameConfig.GetChestGoodsInfo();
                break;
        }


        if (HuoBiCofig != null)
        {
            HuoDongCoinVM.SetRewardICON(HuoBiCofig.spriteName, HuoBiCofig.AtlasType);
        }
        if (HuoBiCofig2 != null)
        {
            HuoDongCoin2VM.SetRewardICON(HuoBiCofig2.spriteName, HuoBiCofig2.AtlasType);
        }
        if (ChestConfig != null)
        {
            HuoDongChestVM.SetRewardICON(ChestConfig.spriteName, ChestConfig.AtlasType);
        }
        // Hidden at every init, whatever the battle mode.
        DuiHuanEventChestVM.HideView();
    }


    /// <summary>
    /// Shows or hides only the parent; each counter keeps its own shown state.
    /// </summary>
    public void ShowZhanLiPinView()
    {
        ZhanLiPinViewPaPa.gameObject.SetActive(true);
    }

    public void HideZhanliPingView()
    {
        ZhanLiPinViewPaPa.gameObject.SetActive(false);
    }
    /// <summary>
    /// 重置所有的父物体子体
    /// </summary>
    void RestAllChildView()
    {
        // The revealed-type cache is cleared along with hiding the counters, so the two stay in
        // step.
        DicZhanLiPinOwnType = new Dictionary<string, ZhanLiPinItemViewModel>();

        for (int i = 0; i < ZhanLiPinViewPaPa.transform.childCount; i++)
        {
            // Each child GameObject is activated, then any counter on it is hidden through its
            // view model.
            ZhanLiPinViewPaPa.transform.GetChild(i).gameObject.SetActive(true);

            if (ZhanLiPinViewPaPa.transform.GetChild(i).GetComponent<ZhanLiPinItemViewModel>() != null)
            {
                ZhanLiPinViewPaPa.transform.GetChild(i).GetComponent<ZhanLiPinItemViewModel>().HideView();
            }
        }
    }

    ZhanLiPinItemViewModel GetViewModelByZhanLiPinType(ZhanLiPinType PzhanLiPinType)
    {
        ZhanLiPinItemViewModel TargetViewModel = null;

        // Maps a loot type to its serialized view model; a type not listed logs a message and
        // returns null.
        switch (PzhanLiPinType)
        {
            case ZhanLiPinType.Coin:
                TargetViewModel = CoinVM;
                break;
            case ZhanLiPinType.Diamond:
                TargetViewModel = DiamondVM;
                break;
            case ZhanLiPinType.FeverChest:
                TargetViewModel = FeverChestVM;
                break;
            case ZhanLiPinType.HuoDongChest:
                TargetViewModel = HuoDongChestVM;
                break;
            case ZhanLiPinType.HuoDongCoin:
                TargetViewModel = HuoDongCoinVM;
                break;
            case ZhanLiPinType.HuoDongCoin2:
                TargetViewModel = HuoDongCoin2VM;
                break;
            case ZhanLiPinType.HuShiChest:
                TargetViewModel = HuShiChestVM;
                break;
            case ZhanLiPinType.YuRenCoin:
                TargetViewModel = YuRenCoinVM;
                break;
            case ZhanLiPinType.DuiHuanEventChest:
                TargetViewModel = DuiHuanEventChestVM;
                break;
            default:
                Debug.Log(string.Format("未定义改战力品的UI{0}", PzhanLiPinType));
                break;
        }

        return TargetViewModel;
    }

    public void SetZhanLiPinRewardCount(int PCount, bool isMax, ZhanLiPinType PzhanLiPinType)
    {
        // Zero or negative counts do nothing, so a counter never appears for empty loot; isMax is
        // also applied only here.
        if (PCount > 0)
        {
            ZhanLiPinItemViewModel CurViewModel;
            //查找该子类是否已经存在了。
            if (!DicZhanLiPinOwnType.TryGetValue(PzhanLiPinType.ToString(), out CurViewModel))
            {
                CurViewModel = GetViewModelByZhanLiPinType(PzhanLiPinType);
                CurViewModel.ShowView(true);
                ZhanLiPinPaiXuGrid.Reposition();

                DicZhanLiPinOwnType.Add(PzhanLiPinType.ToString(), CurViewModel);
            }

            //更新子类的数量显示
            CurViewModel.SetRewardCount(PCount);
            CurViewModel.SetIsMax(isMax);

        }
    }


    /// <summary>
    /// 停止时间的时候 UI状态修改
    /// </summary>
    /// <param name="isInfever"></param>
    public void ChangeZhanLiPinUIState(bool isInfever)
    {
        // Fever hides the whole bar and switches the coin and gem icons to the fever set. Leaving
        // fever restores the normal icons and shows the bar again.
        if (isInfever)
        {
            HideZhanliPingView();
            CoinVM.SetRewardICON("ingmae_fever_jiangli_coin");
            DiamondVM.SetRewardICON("ingmae_fever_jiangli_gems");
        }
        else
        {
            CoinVM.SetRewardICON("Player_Icon_Coins_Big");
            DiamondVM.SetRewardICON("Player_Icon_Gems_Big");
            ShowZhanLiPinView();
        }

        // Tints every child's counter, revealed or hidden, so a counter revealed later during
        // fever already has the fever color.
        for (int i = 0; i < ZhanLiPinViewPaPa.transform.childCount; i++)
        {
            ZhanLiPinViewPaPa.transform.GetChild(i).GetComponent<ZhanLiPinItemViewModel>().SetUIState(isInfever);
        }
    }
}
