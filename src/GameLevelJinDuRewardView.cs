
/*
 * Sprite-and-label view that shows the currency icon for the current battle mode and hides during
 * fever. IniteColor stores the sprite's colour, and the non-fever path restores it. Each non-fever
 * call reads the battle mode again and takes the sprite from that mode's config. When the mode has
 * no config, it falls back to the "SavePoint" sprite in a fixed atlas. ShowOrHideRewardCount
 * toggles only the count label.
 */
using BrireRel;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 每个关卡返回奖励ui
/// </summary>
public class GameLevelJinDuRewardView : UISprLabView
{
    /// <summary>
    /// This stays default(Color), which is fully transparent, until IniteColor runs.
    /// </summary>
    private Color _colorSpr;
    private GAMEPLAYMODE CurPlayMode => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
    private GameBattleMode CurBattleModel => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
    public void IniteColor()
    {
        _colorSpr = Sprite.color;
    }
    public void SetLevelJinDuRewardUIState(bool isInfever)
    {
        void Orgin()
        {
            string spr;
            AtlasTypes mAtlasType;
            // The mode is read on every call, so a mode change between calls is picked up.
            switch (CurBattleModel)
            {
                case GameBattleMode.BuLang:
                    GoodsInfo goods = Player.sharedPlayer().ingamedatamanager.mBuLangInGameConfig.GetHuoBiGoodsInfo();
                    spr = goods.spriteName;
                    mAtlasType = goods.AtlasType;
                    break;
                case GameBattleMode.WenHaoXiangZi:
                    GoodsInfo goods2 = Player.sharedPlayer().ingamedatamanager.mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo();
                    spr = goods2.spriteName;
                    mAtlasType = goods2.AtlasType;
                    break;
                case GameBattleMode.BaZi:
                    GoodsInfo goods3 = Player.sharedPlayer().ingamedatamanager.mDaBaInGameConfig.GetHuoBiGoodsInfo();
                    spr = goods3.spriteName;
                    mAtlasType = goods3.AtlasType;
                    break;
                case GameBattleMode.GoodBadBuLang:
                    GoodsInfo goods4 = Player.sharedPlayer().ingamedatamanager.mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo();
                    spr = goods4.spriteName;
                    mAtlasType = goods4.AtlasType;
                    break;
                case GameBattleMode.WuSuoPu:
                    GoodsInfo goods5 = Player.sharedPlayer().ingamedatamanager.mWuSuoPuInGameConfig.GetHuoBiGoodsInfo();
                    spr = goods5.spriteName;
                    mAtlasType = goods5.AtlasType;
                    break;
                // Modes without their own in-game config fall back to this fixed sprite.
                default:
                    spr = "SavePoint";
                    mAtlasType = AtlasTypes.Jinx_UI_Player0824;
                    break;
            }

            SetSprite(spr, mAtlasType);
            // This reapplies the colour captured by IniteColor, so IniteColor has to run before
            // the first non-fever call.
            Sprite.color = _colorSpr;
            DoShow();


        }
        void Fever()
        {
            // Hiding the view also hides the label, whatever ShowOrHideRewardCount last set.
            DoHide();
        }
        if (isInfever) Fever(); else Orgin();
    }

    public void ShowOrHideRewardCount(bool isNeedShow)
    {
        // Only the label's GameObject is toggled; the sprite stays visible.
        Lable.gameObject.SetActive(isNeedShow);
    }
}
