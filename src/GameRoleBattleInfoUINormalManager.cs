/*
 * Manages the normal-mode battle info: attack, blood, energy bar, two shield view models and a
 * background object. Showing reveals attack, blood, energy and the background. The two shields
 * appear only through their own show methods, while hiding closes all five view models and the
 * background together. The remaining methods each forward a refresh, guide finger or display
 * option to one view model.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 剑念正常模式(非fever状态)下状态牌上的角色信息显示管理类
/// </summary>
public class GameRoleBattleInfoUINormalManager : MonoBehaviour
{
    [SerializeField]
    private GamePlayerATKViewModel _playerATKVM;//玩家攻击力的vm层控制，数据刷新
    [SerializeField]
    private GamePlayerBloodViewModel _playerBloodVM;//玩家血量的vm层控制，数据刷新
    [SerializeField]
    private GameEnergyUiViewModel _playerEnergySliderVM;//玩家能量进度条
    [SerializeField]
    private GameDarkHuDunViewModel _gameDarkHuDunVM;
    [SerializeField]
    private GameLiChangHuDunViewModel _LiChangHpVM;
    [SerializeField]
    private GameObject NengLiangXueTiaoBG;
    /// <summary>
    /// Hiding runs before the objects are activated, so the view models start active with their
    /// views hidden.
    /// </summary>
    private void Awake()
    {
        HideRoleNormalBattleInfo();
        _playerATKVM.gameObject.SetActive(true);
        _playerBloodVM.gameObject.SetActive(true);
        _playerEnergySliderVM.gameObject.SetActive(true);
        _gameDarkHuDunVM.gameObject.SetActive(true);
        _LiChangHpVM.gameObject.SetActive(true);
    }
    /// <summary>
    /// 调用该函数显示ATK,blood等ui
    /// </summary>
    public void ShowRoleNormalBattleInfo()
    {
        // The shields are left out here, so a shield hidden by HideRoleNormalBattleInfo stays
        // hidden until ShowDarkShield or ShowLiChangShield is passed true.
        _playerATKVM.ShowView();
        _playerBloodVM.ShowView();
        _playerEnergySliderVM.ShowView();
        NengLiangXueTiaoBG.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideRoleNormalBattleInfo()
    {
        _playerATKVM.HideView();
        _playerBloodVM.HideView();
        _playerEnergySliderVM.HideView();
        _gameDarkHuDunVM.HideView();
        _LiChangHpVM.HideView();
        // NengLiangXueTiaoBG is a plain object, so it is toggled directly rather than through a
        // view model.
        NengLiangXueTiaoBG.gameObject.SetActive(false);
    }
    /// <summary>
    /// 刷新ATKUI
    /// </summary>
    public void RefreshATKInfo()
    {
        _playerATKVM.AutoRefreshData();
    }
    public void SetATKGuideShouZhiShow(bool isGuide)
    {
        _playerATKVM.SetGuideShouZhiShow(isGuide);
    }
    /// <summary>
    /// 刷新bloodUI
    /// </summary>
    public void RefreshBlood()
    {
        _playerBloodVM.AutoRefreshData();
    }
    public void SetBloodFenGeYangShi(bool isSix)
    {
        _playerBloodVM.SetBloodFenGeYangShi(isSix);
    }
    public void SetBloodGuideShouZhiShow(bool isGuide)
    {
        _playerBloodVM.SetGuideShouZhiShow(isGuide);
    }
    /// <summary>
    /// 刷新能量条
    /// </summary>
    public void RefreshEnergySlider()
    {
        _playerEnergySliderVM.AutoRefreshData();
    }
    /// <summary>
    /// 设置元能量UI背景变化
    /// </summary>
    /// <param name="isDouble"></param>
    public void SetisDoubleEnergy(bool isDouble)
    {
        _playerEnergySliderVM.SetEnergyisDoubel(isDouble);
    }
    /// <summary>
    /// True shows the view and false hides it; ShowLiChangShield follows the same pattern.
    /// </summary>
    public void ShowDarkShield(bool isShow)
    {
        if (isShow)
            _gameDarkHuDunVM.ShowView();
        else
            _gameDarkHuDunVM.HideView();
    }
    public void RefreshDarkShiled()
    {
        _gameDarkHuDunVM.AutoRefreshData();
    }
    public void ShowLiChangShield(bool isShow)
    {
        if (isShow)
            _LiChangHpVM.ShowView();
        else
            _LiChangHpVM.HideView();
    }
    public void RefreshLiChangShield()
    {
        _LiChangHpVM.AutoRefreshData();
    }
}
