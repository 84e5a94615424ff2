/*
 * Top-level switch for the role battle info UI. It chooses between the fever and normal managers
 * by the isFever flag and shows the user info view alongside either one. SetRoleBattleInfoUIState
 * sets the flag and swaps which manager is visible, and later show calls and attack and blood
 * refreshes route by that flag. Energy, shield, blood style and guide finger calls go only to the
 * normal manager, whatever the flag says.
 */
using BrireRel;

using UnityEngine;
/// <summary>
/// 剑念状态牌上角色相关UI管理整体
/// 包含剑念正常状态，及fever状态
/// 剑念状态牌为：国王流浪，角色头像，角色血量，能量Ui界面
/// </summary>
public class GameRoleBattleInfoUITotalManager : MonoBehaviour
{
    [SerializeField]
    private GameRoleBattleInfoUIFeverManager _battleInfoFeverManger;
    [SerializeField]
    private GameRoleBattleInfoUINormalManager _battleInfoNormalManger;
    [SerializeField]
    private GameSelfInfoViewModel GameUserInfoVM;
    /// <summary>
    /// False until SetRoleBattleInfoUIState is called, so the normal manager is used by default.
    /// </summary>
    private bool isFever;
    /// <summary>
    /// Only activates the two manager objects and the user info object. Hiding their views is left
    /// to the managers' own Awake methods.
    /// </summary>
    private void Awake()
    {
        _battleInfoFeverManger.gameObject.SetActive(true);
        _battleInfoNormalManger.gameObject.SetActive(true);
        GameUserInfoVM.gameObject.SetActive(true);
    }
    /// <summary>
    /// 是否显示ui
    /// </summary>
    public void ShowRoleBattleInfo()
    {
        if (isFever)
        {
            _battleInfoFeverManger.ShowRoleFeverBattleInfo();
        }
        else
        {
            _battleInfoNormalManger.ShowRoleNormalBattleInfo();
        }
        GameUserInfoVM.ShowView();
    }
    /// <summary>
    /// Hides both managers regardless of isFever, so neither mode's UI is left visible.
    /// </summary>
    public void HideRoleBattleInfo()
    {
        _battleInfoFeverManger.HideRoleFeverBattleInfo();
        _battleInfoNormalManger.HideRoleNormalBattleInfo();
        GameUserInfoVM.HideView();
    }
    /// <summary>
    /// 设置状态牌UI上描红
    /// </summary>
    /// <param name="isInfever"></param>
    public void SetRoleBattleInfoUIState(bool isInfever)
    {
        // The flag is stored first so that later show and refresh calls route to the manager made
        // visible here. For example, passing true shows fever attack and blood, hides all normal
        // UI including the shields, and puts user info into its fever state.
        isFever = isInfever;
        if (isInfever)
        {
            _battleInfoFeverManger.ShowRoleFeverBattleInfo();
            _battleInfoNormalManger.HideRoleNormalBattleInfo();
        }
        else
        {
            _battleInfoNormalManger.ShowRoleNormalBattleInfo();
            _battleInfoFeverManger.HideRoleFeverBattleInfo();
        }
        GameUserInfoVM.SetUserInfoFeverState(isInfever);
    }

    public void ShowGameUserInfoYueKaState(YueKaState state)
    {
        GameUserInfoVM.ShowYueKaState(state);
    }

    /// <summary>
    /// 刷新ATKUI,根据标志,调用正确的管理类
    /// </summary>
    public void RefreshATKInfo()
    {
        if (isFever)
        {
            _battleInfoFeverManger.RefreshATKInfo();
        }
        else
        {
            _battleInfoNormalManger.RefreshATKInfo();
        }
    }
    public void SetATKGuideShouZhiShow(bool isGuide)
    {
        _battleInfoNormalManger.SetATKGuideShouZhiShow(isGuide);
    }
    /// <summary>
    /// 刷新blood,根据标志,调用正确的管理类
    /// </summary>
    public void RefreshBlood()
    {
        if (isFever)
        {
            _battleInfoFeverManger.RefreshBlood();
        }
        else
        {
            _battleInfoNormalManger.RefreshBlood();
        }
    }
    public void SetBloodFenGeYangShi(bool isSix)
    {
        _battleInfoNormalManger.SetBloodFenGeYangShi(isSix);
    }
    public void SetBloodGuideShouZhiShow(bool isGuide)
    {
        _battleInfoNormalManger.SetBloodGuideShouZhiShow(isGuide);
    }
    /// <summary>
    /// 刷新能量条
    /// </summary>
    public void RefreshEnergySlider()
    {
        // Routed to the normal manager even while isFever is true, because the fever manager has
        // no energy bar.
        _battleInfoNormalManger.RefreshEnergySlider();
    }
    /// <summary>
    /// 设置元能量UI背景变化
    /// </summary>
    /// <param name="isDouble"></param>
    public void SetisDoubleEnergy(bool isDouble)
    {
        _battleInfoNormalManger.SetisDoubleEnergy(isDouble);
    }
    public void ShowDarkShield(bool isShow)
    {
        _battleInfoNormalManger.ShowDarkShield(isShow);
    }
    public void RefreshDarkShiled()
    {
        _battleInfoNormalManger.RefreshDarkShiled();
    }
    public void ShowLiChangShield(bool isShow)
    {
        _battleInfoNormalManger.ShowLiChangShield(isShow);
    }
    public void RefreshLiChangShield()
    {
        _battleInfoNormalManger.RefreshLiChangShield();
    }
}
