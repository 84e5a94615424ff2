/*
 * Fronts the in-game score UI: a total-score view, a list of added-score entries and a fever-end
 * added-score view, each call going to the matching view model. Awake puts all three into their
 * hidden view state and then activates their GameObjects, so they begin active but hidden. When a
 * score entry finishes, the list calls back here: the entry's GameObject goes back to the default
 * object pool, and then the score and perfect flag pass to the callback stored by
 * SetAddScroeUIEndCallBack.
 */
using System;
using BrireRel;
using UnityEngine;
using YooAsset;
using Sequence = DG.Tweening.Sequence;
using static DG.Tweening.DOTween;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

public class GameFenShuUIInfoManager : MonoBehaviour
{
    #region 相关元素==>关联的UI

    [SerializeField]
    private GameTotalFenShuViewModel _gameTotalFenshuVM;

    [SerializeField]
    private GameAddScroeListViewModel _gameAddFenshuListVM;

    [SerializeField]
    private GameFeverEndAddFenShuViewModel _gameFeverEndAddFenShuVM;

    /// <summary>
    /// Single outward listener: setting a new one replaces the old, and while it is null finished
    /// entries are still pooled.
    /// </summary>
    private Action<int, bool> AddScroeUIEndCallBack;

    private void Awake()
    {
        HideFenshuAllUI();
        _gameTotalFenshuVM.gameObject.SetActive(true);
        _gameAddFenshuListVM.gameObject.SetActive(true);
        _gameFeverEndAddFenShuVM.gameObject.SetActive(true);

        // Registered once in Awake, so entries finishing before SetAddScroeUIEndCallBack is called
        // are pooled without any outward notice.
        _gameAddFenshuListVM.SetEndAddScoreShowCallBack(showAddScroeUIEndCallBack);
    }

    #endregion

    /// <summary>
    /// 动态设置主内容UI
    /// </summary>
    public void SetFenShuAllUIState(bool isInfever)
    {
        // The fever flag reaches the total and list views only; the fever-end view is not told.
        _gameTotalFenshuVM.SetFenShuLabUIState(isInfever);
        _gameAddFenshuListVM.SetScroeListUIState(isInfever);
    }

    public void HideFenshuAllUI()
    {
        _gameTotalFenshuVM.HideView();
        _gameAddFenshuListVM.HideView();
        _gameFeverEndAddFenShuVM.HideView();
    }

    public void ShowTotalFenshu()
    {
        _gameTotalFenshuVM.ShowView();
    }

    public void ShowFeverEndAddFenShuView()
    {
        _gameFeverEndAddFenShuVM.ShowView();
    }

    public void SetGameTotalFenshu(int TotalScroe, bool NeedShowTween = true)
    {
        _gameTotalFenshuVM.StartAddTotalScore(TotalScroe, NeedShowTween);
    }

    #region 结算效果

    public void AddGameScroe(GameAddScroeData gameAddScroeData)
    {
        _gameAddFenshuListVM.GameAddScroeListUIAddScoreUIShow(gameAddScroeData);
    }

    private void showAddScroeUIEndCallBack(GameObject NeedReturnGameobject, int gameAddScroeData, bool isPefect)
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(NeedReturnGameobject);
        AddScroeUIEndCallBack?.Invoke(gameAddScroeData, isPefect);
    }

    public void SetShowFeverEndFenShuEffectCallBack(Action SetCallBack)
    {
        _gameFeverEndAddFenShuVM.SetShowFeverEndFenShuEffectCallBack(SetCallBack);
    }

    #endregion

    public void SetAddScroeUIEndCallBack(Action<int, bool> SetCallBack)
    {
        AddScroeUIEndCallBack = SetCallBack;
    }

#region 飞雁走壁相关控制器

    public void StartShowVelveRenZouBiFenShu(int ShowScore)
    {
        _gameAddFenshuListVM.StartShowVelveRenZouBiFenShu(ShowScore);
    }

    public void SetVelveRenZouBiFenshu(int ShowScore)
    {
        _gameAddFenshuListVM.SetVelveRenZouBiFenshu(ShowScore);
    }

    public void EndVelveRenZouBiRemoveAddFenShuUi()
    {
        _gameAddFenshuListVM.EndVelveRenZouBiRemoveAddFenShuUi();
    }
#endregion
    
    public void SetFeverGetScore(int Value)
    {
        _gameFeverEndAddFenShuVM.SetFeverGetScore(Value);
    }
}
