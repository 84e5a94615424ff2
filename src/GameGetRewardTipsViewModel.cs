/*
 * Shows a reward popup with a sprite from the given atlas and a count label, then shows the view,
 * which otherwise starts hidden. The two ShowCheckPointQiandaiGetReward overloads differ only in
 * taking the count as a number, formatted with ToStringEX, or as ready-made text.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GameGetRewardTipsView))]
public class GameGetRewardTipsViewModel : ViewModeBase<GameGetRewardTipsView> {
    #region 业务变量
    private GAMEPLAYMODE CurGamePlayMode {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
        }
    }
    #endregion
    #region 层级重写

    protected override void OnInite()
    {
        HideView();
    }

    protected override void OnRest()
    {

    }


    #endregion

    #region 业务逻辑

    public void ShowCheckPointQiandaiGetReward(int RewardCount,string SpritName, AtlasTypes temp) {
        mUIView.SetSprite(SpritName, temp);
        mUIView.SetUILabel(RewardCount.ToStringEX());
        ShowView(true);
    }


    public void ShowCheckPointQiandaiGetReward(string ShowRewardCount, string SpritName, AtlasTypes temp)
    {
        mUIView.SetSprite(SpritName, temp);
        mUIView.SetUILabel(ShowRewardCount);
        ShowView(true);
    }

    #endregion
}
