/*
 * Shows or hides a low-blood warning effect on its view, using the player's current blood and the
 * game mode the statistics service reports as started. Both values are read fresh through
 * properties on each call, so CheckBingWeiTeXiao reflects the state at the moment it runs. The
 * view starts hidden, and hiding it turns the effect off as well.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(GameBlooodLowTipsView))]
public class GameBlooodLowTipsViewModel : ViewModeBase<GameBlooodLowTipsView> {

    #region 业务变量

    private GAMEPLAYMODE CurPlayMode {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
        }
    }

    private InGameDataManager CurGameDataManager {
        get {
            return Player.sharedPlayer().ingamedatamanager;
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
    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        // The warning effect is cleared together with the view, so it does not stay on while the
        // view is hidden.
        mUIView.HideLastBlood_TeXiao();
    }


    #endregion

    #region 业务逻辑

    /// <summary>
    /// 检测 并行为 特效 的检测
    /// </summary>
    public void CheckBingWeiTeXiao() {
        // Each branch shows the effect when blood is at or below its threshold and hides it
        // otherwise, so repeated calls keep it in step as blood goes up or down.
        int curBlood = CurGameDataManager.getBlood();
        switch (CurPlayMode)
        {
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.EASYTTRAVEL:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                {
                    if (curBlood <= 1) {
                        mUIView.ShowLastBlood_TeXiao();
                    }
                    else {
                        mUIView.HideLastBlood_TeXiao();
                    }
                }
                break;
            // This mode warns earlier: with blood 3 the effect shows, while the modes above would
            // hide it.
            case GAMEPLAYMODE.HELLTTRAVEL:
                {
                    if (curBlood <= 3)
                    {
                        mUIView.ShowLastBlood_TeXiao();
                    }
                    else
                    {
                        mUIView.HideLastBlood_TeXiao();
                    }
                }
                break;
            default:
                {
                    {
                        // Other modes use a threshold of 1 until guide 0 has occurred, then 2; for
                        // example, blood 2 hides the effect before that guide and shows it after.
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0))
                        {
                            if (curBlood <= 1)
                            {
                                mUIView.ShowLastBlood_TeXiao();
                            }
                            else
                            {
                                mUIView.HideLastBlood_TeXiao();
                            }
                        }
                        else
                        {
                            if (curBlood <= 2)
                            {
                                mUIView.ShowLastBlood_TeXiao();
                            }
                            else
                            {
                                mUIView.HideLastBlood_TeXiao();
                            }
                        }

                    }
                }
                break;
        }
       


       
    }

    #endregion
}
