/*
 * Shows, hides and refreshes the fever-mode attack and blood view models as a pair. It holds no
 * state of its own.
 */
using BrireRel;
using UnityEngine;
/// <summary>
/// 状态牌ATK红心console
/// Fever状态Ui显示管理类
/// </summary>
public class GameRoleBattleInfoUIFeverManager : MonoBehaviour
{
    [SerializeField]
    private GamePlayerFeverATKViewModel _GameFeverPlayerATKVM;//fever状态下攻击力的控制
    [SerializeField]
    private GamePlayerFeverBloodViewModel _GameFeverPlayerBloodVM;//fever状态下的角色血量值
    /// <summary>
    /// The views are hidden first and their objects activated afterwards, so they start active but
    /// hidden until ShowRoleFeverBattleInfo runs.
    /// </summary>
    private void Awake()
    {
        HideRoleFeverBattleInfo();
        _GameFeverPlayerATKVM.gameObject.SetActive(true);
        _GameFeverPlayerBloodVM.gameObject.SetActive(true);
    }
    /// <summary>
    /// 调用该函数显示ATK,blood等ui
    /// </summary>
    public void ShowRoleFeverBattleInfo()
    {
        // Each view model is put into its fever UI state before ShowView, so the state is already
        // in place when the view appears.
        _GameFeverPlayerATKVM.SetPlayerATKViewUIState(true);
        _GameFeverPlayerBloodVM.SetPlayerFeverBloodUIState(true);

        _GameFeverPlayerATKVM.ShowView();
        _GameFeverPlayerBloodVM.ShowView();
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideRoleFeverBattleInfo()
    {
        _GameFeverPlayerATKVM.HideView();
        _GameFeverPlayerBloodVM.HideView();
    }
    /// <summary>
    /// 刷新ATKUI
    /// </summary>
    public void RefreshATKInfo()
    {
        _GameFeverPlayerATKVM.AutoRefreshData();
    }
    /// <summary>
    /// 刷新bloodUIs
    /// </summary>
    public void RefreshBlood()
    {
        _GameFeverPlayerBloodVM.AutoRefreshData();
    }
}
