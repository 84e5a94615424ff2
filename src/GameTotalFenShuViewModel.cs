/*
 * View model for the total score label. It tracks the fever flag and passes each new total to its
 * view, together with whether a best-score tip should appear.
 */
using BrireRel;

using UnityEngine;
[RequireComponent(typeof(GameTotalFenShuView))]
public class GameTotalFenShuViewModel : ViewModeBase<GameTotalFenShuView>
{
    private bool _isInfever;
    protected override void OnInite()
    {
        mUIView.IniteColor();
        HideView();

    }

    protected override void OnRest()
    {
        
    }

    public void SetFenShuLabUIState(bool isInfever)
    {
        _isInfever = isInfever;
        mUIView.SetDeFenLabUIState(isInfever);
    }

    public void StartAddTotalScore(int TotalScroe,bool NeedShowTween = true)
    {
        // Returns true only outside fever and when the total strictly beats the stored history
        // maximum. For example, 500 against a maximum of 500 gives false, and 501 gives true.
        bool isBestTipsNeedShow()
        {
            if (_isInfever)
            {
                return false;
            }
            else
            {
                int maxScore = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetHistoryMaxScore();
                int curScore = TotalScroe;
                if (curScore > maxScore)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        mUIView.StartSetTotalScore(TotalScroe, isBestTipsNeedShow(),NeedShowTween);
    }
}
