/*
 * Drives GameLevelJinDuRewardView. On init it captures the view's colour, then hides the view. On
 * each AutoRefreshData it resolves the config for the current battle mode and sets the matching
 * sprite. If a config exists, the label shows the amount for the current difficulty level; if not,
 * the label is hidden. Fever changes are forwarded to the view, which chooses its sprite again on
 * its own.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 该类也是控制奖励个数
/// </summary>
[RequireComponent(typeof(GameLevelJinDuRewardView))]//挂载ViewModel自动添加
public class GameLevelJinDuRewardViewModel : ViewModeBase<GameLevelJinDuRewardView>
{
    private bool isInitData = false;
    private IHuoDongInGameConfig InGameConfig;
    private GAMEPLAYMODE CurPlayMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
    private GameBattleMode CurBattleModel => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();

        InitRewardData();

        // The difficulty level from the temporary save-point data is the key used to look up the
        // amount.
        int CheckPoint = Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
        // InGameConfig is null for every battle mode outside the five listed in InitRewardData.
        if (InGameConfig != null)
        {
            mUIView.SetUILabel(InGameConfig.GetCheckPoinHuoDongBi(CheckPoint));
            mUIView.ShowOrHideRewardCount(true);
        }
        else
        {
            mUIView.ShowOrHideRewardCount(false);
        }

    }
    private void InitRewardData()
    {
        if (isInitData)
        {
            return;
        }
        string spr;
        AtlasTypes mAtlasType;
        // This is the same mode-to-config mapping as the view's switch, but here the config is
        // kept so its amount can be read.
        InGameConfig = CurBattleModel switch
        {
            GameBattleMode.BaZi => Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig,
            GameBattleMode.WenHaoXiangZi => Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig,
            GameBattleMode.BuLang => Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig,
            GameBattleMode.GoodBadBuLang => Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig,
            GameBattleMode.WuSuoPu => Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig,
            _ => null,
        };
        if (InGameConfig != null)
        {
            GoodsInfo goods = InGameConfig.GetHuoBiGoodsInfo();
            spr = goods.spriteName;
            mAtlasType = goods.AtlasType;
        }
        else
        {
            spr = "SavePoint";
            mAtlasType = AtlasTypes.Jinx_UI_Player0824;
        }
        mUIView.SetSprite(spr, mAtlasType);
    }
    protected override void OnInite()
    {
        // The colour is captured before hiding, so later restores use the colour the view started
        // with.
        mUIView.IniteColor();
        HideView();
    }
    public void SetGameLevelJinDuRewardUIState(bool isInfever)
    {
        // The view picks the sprite again from the battle mode, whether or not InGameConfig was
        // resolved here.
        mUIView.SetLevelJinDuRewardUIState(isInfever);
    }
}
