/*
 * Groups the level progress reward, slider and level-number view models. It shows, hides and
 * switches them between fever and normal states together, and polls the slider every frame.
 */
using BrireRel;

using UnityEngine;

/// <summary>
/// 游戏进度管理UI，包含进度百分比控制
/// </summary>
public class GameLevelJinDuUIManager : MonoBehaviour
{
    [SerializeField]
    private GameLevelJinDuRewardViewModel _jinduRewardVM;
    [SerializeField]
    private GameLevelJinDuSliderViewModel _jinduSliderVM;
    [SerializeField]
    private GameLevelJinDuLevelNumberInfoViewModel _jinDuLevelNumberVM;
    private Player curPlay => Player.sharedPlayer();
    private bool _isPause;
    /// <summary>
    /// The views are hidden before their objects are activated. Polling stays paused until
    /// ShowJinDuTiao first runs.
    /// </summary>
    private void Awake()
    {
        HideJinDuTiao();
        _jinduRewardVM.gameObject.SetActive(true);
        _jinduSliderVM.gameObject.SetActive(true);
        _jinDuLevelNumberVM.gameObject.SetActive(true);
        _isPause = true;
    }
    private void Update()
    {
        if (_isPause)
        {
            return;
        }
        // A clock scale of 0 or below freezes the slider at its last value.
        if (curPlay.clockScale > 0)
        {
            _jinduSliderVM.AutoRefreshData();
        }
    }
    /// <summary>
    /// 设置游戏进度Ui的显示状态
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetCurJinDuUIState(bool isInfever)
    {
        _jinduRewardVM.SetGameLevelJinDuRewardUIState(isInfever);
        _jinduSliderVM.SetGameLeverJinDuSliderState(isInfever);
        _jinDuLevelNumberVM.SetLevelNumberInfoState(isInfever);
    }
    public void ShowJinDuTiao()
    {
        _jinduRewardVM.ShowView();
        _jinduSliderVM.ShowView();
        _jinDuLevelNumberVM.ShowView();
        _isPause = false;
    }
    /// <summary>
    /// Hiding leaves _isPause unchanged, so after a first show the slider keeps refreshing while
    /// hidden.
    /// </summary>
    public void HideJinDuTiao()
    {
        _jinduRewardVM.HideView();
        _jinduSliderVM.HideView();
        _jinDuLevelNumberVM.HideView();
    }

    /// <summary>
    /// Shows the same three view models in a different order and leaves _isPause as it is.
    /// </summary>
    public void NewLevelRefreshJinDuAllUI()
    {
        _jinDuLevelNumberVM.ShowView();
        _jinduSliderVM.ShowView();
        _jinduRewardVM.ShowView();
    }
}
