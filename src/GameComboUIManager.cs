/*
 * Drives the combo HUD: on Awake it hides the level, count and time-slider views, and each combo
 * report shows the count and slider and plays a show animation. A level badge is added only when
 * the count lands exactly on a milestone, and fever mode restyles the count and slider.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// ui变化处理类f
/// </summary>
public class GameComboUIManager : MonoBehaviour
{
    [SerializeField] private GameComboLevelUIViewModel _vmComboLevel;

    [SerializeField] private GameComboCountUIViewModel _vmComboCount;

    [SerializeField] private GameComboLeftTimeSliderUIViewModel _vmLfetTimeSlider;

    [SerializeField] private Animation _comboShowAnimation;

    private Player CurPlay
    {
        get { return Player.sharedPlayer(); }
    }


    private void Awake()
    {
        GameComboInfoUIHide();
        _vmComboLevel.gameObject.SetActive(true);
        _vmComboCount.gameObject.SetActive(true);
        _vmLfetTimeSlider.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示combo的UI、
    /// </summary>
    /// <param name="comboAmount"></param>
    public void GameComboInfoUIShow(int comboAmount)
    {
        _vmLfetTimeSlider.ShowView(true);
        _vmComboCount.SetComboCount(comboAmount); //combo计数

        _vmComboCount.ShowView(true); //combo计数可视化

        // The level is worked out on every call, so a count of 30 shows level 2, but 31 gives 0
        // and the level view is not touched.
        int comboLevel = GetComboLevelByCount(comboAmount);
        if (comboLevel > 0)
        {
            _vmComboLevel.ShowComboLevelInfoUI(comboLevel);
        }        
        
        // Plays on every show call, even when no level badge is shown.
        _comboShowAnimation.Play();
    }

    //combo UI 隐藏

    public void GameComboInfoUIHide()
    {
        _vmComboLevel.HideView();
        _vmComboCount.HideView();
        _vmLfetTimeSlider.HideView();
    }


    /// <summary>
    /// 设置发烧状态下的UI样子
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetComboinfoUIState(bool isInfever)
    {
        // The level view is not restyled for fever.
        _vmComboCount.SetComboUIState(isInfever);
        _vmLfetTimeSlider.SetComboTimeSliderUIState(isInfever);
    }

    /// <summary>
    /// 获取哪些不同的combo等级
    /// </summary>
    /// <returns></returns>
    int GetComboLevelByCount(int comboAmount)
    {
        // Only exact milestones give a level (10→1, 30→2, 60→3, 100→4, 150→5, 200→6), so 45 or 250
        // returns 0.
        int comboLevel = 0;
        
        switch (comboAmount)
        {
            case 10:
                comboLevel = 1;
                break;
            case 30:
                comboLevel = 2;
                break;
            case 60:
                comboLevel = 3;
                break;
            case 100:
                comboLevel = 4;
                break;
            case 150:
                comboLevel = 5;
                break;
            case 200:
                comboLevel = 6;
                break;
            default: break;
        }

        return comboLevel;
    }
}
