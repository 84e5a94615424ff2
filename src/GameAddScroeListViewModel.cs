/*
 * Shows the floating score entries for score events, plus a running score that is started, updated
 * and ended from outside. OnInite records the object's original local position and hides it.
 * SetScroeListUIState then moves the object between that position and x = 326, depending on fever.
 * GameAddScroeListUIAddScoreUIShow picks one of three text keys from the perfect flag and the
 * shared player's fever flag, then hands it to the view with the amount. The VelveRenZouBi methods
 * pass the start, the value updates and the end of the running score through to the view.
 */
using BrireRel;

using UnityEngine;


[RequireComponent(typeof(GameAddScroeListView))]
public class GameAddScroeListViewModel : ViewModeBase<GameAddScroeListView>
{
    //该挂载脚本不需要更新数据

    private Player curPlay => Player.sharedPlayer();
    private const string MonsterScore = "killMonsterScore";
    private const string MonsterPerfectScore = "killMonsterPerfectScore";
    private const string MonsterFeverPerfectScore = "killMonsterPerfectScore_fever";//fever状态下的完美连击分数

    /// <summary>
    /// This is filled in by OnInite, so non-fever placement only gives the original position after
    /// initialisation has run.
    /// </summary>
    private Vector3 TranformNorLocPosOrig;
    protected override void OnInite()
    {
        TranformNorLocPosOrig = transform.localPosition;
        HideView();
    }

    protected override void OnRest()
    {
        
    }

    public void SetScroeListUIState(bool isInfever)
    {
        void NeiGuanModelScroeListShow()
        {
            transform.localPosition = TranformNorLocPosOrig;
        }
        void FeverModelScroeListShow()
        {
            // Only x changes for fever; y and z keep their current values.
            transform.localPosition = new Vector3(326f, transform.localPosition.y, transform.localPosition.z);
        }
        if (isInfever) FeverModelScroeListShow(); else NeiGuanModelScroeListShow();
    }

    public void GameAddScroeListUIAddScoreUIShow(GameAddScroeData gameAddScroeData)
    {
        // Any other score type does nothing, and the view keeps its current visibility.
        if(gameAddScroeData.CurScroeType==ScoreType.Score)
        {
            ShowView();
            string AddScoreEndText = "";
            // Example: a perfect hit during fever gives the "_fever" key, a perfect hit outside
            // fever gives MonsterPerfectScore, and a non-perfect hit always gives MonsterScore.
            if (gameAddScroeData.IsPerfect)
            {
                if (curPlay.isFever)
                {
                    AddScoreEndText = MonsterFeverPerfectScore;
                }
                else
                    AddScoreEndText = MonsterPerfectScore;
            }
            else
            {
                AddScoreEndText = MonsterScore;
            }

            mUIView.ShowAddScoreUIAutoRemove(AddScoreEndText, gameAddScroeData.AddScroe, gameAddScroeData.IsPerfect);
        }
    }
    public void SetEndAddScoreShowCallBack(System.Action<GameObject, int, bool> callBack)
    {
        mUIView.SetEndAddScoreShowCallBack(callBack);
    }
    /// <summary>
    /// 开始显示飞椅撞币分数
    /// </summary>
    /// <param name="ShowScore"></param>
    public void StartShowVelveRenZouBiFenShu(int ShowScore)
    {
        ShowView();
        // The running score always uses the plain score key and passes false as the perfect flag.
        mUIView.StartShowVelveRenZouBiFenShu(MonsterScore, ShowScore, false);
    }
    /// <summary>
    /// 设置飞椅撞币分数
    /// </summary> 
    /// <param name="ShowScore"></param>
    public void SetVelveRenZouBiFenshu(int ShowScore)
    {
        mUIView.SetVelveRenZouBiFenShu(ShowScore);
    }
    /// <summary>
    /// 结束显示飞椅撞币分数
    /// </summary>
    public void EndVelveRenZouBiRemoveAddFenShuUi()
    {
        mUIView.EndVelveRenZouBiRemoveAddFenShuUi();
    }

}
