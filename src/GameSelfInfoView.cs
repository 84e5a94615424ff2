/*
 * Keeps two copies of the player's own icon and name, one in a normal panel and one in a fever
 * panel, and writes every update to both. SettUserInfoState switches which panel is active, so the
 * info shown stays current in either mode.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class GameSelfInfoView : ViewBase
{

	[SerializeField]
	private UserIconUIViewModel SprUserSelfIcon;

    [SerializeField]
    private UserIconUIViewModel FeverSprUserSelfIcon;

    [SerializeField]
    private NickNameItemUIViewModel LabUserSelfName;

    [SerializeField]
    private NickNameItemUIViewModel FeverLabUserSelfName;


    [SerializeField]
    private GameObject _gobjNorMarUserInfo;

    [SerializeField]
    private GameObject _gobjFeverUserInfo;


    #region 显示

    public void SetUserIconName(string iconName)
    {
        // Icons are set on the Default layer, while the YueKa status below uses the NGUI layer.
        SprUserSelfIcon.SetUserIcon(iconName, false, LayerEnum.Default);
        FeverSprUserSelfIcon.SetUserIcon(iconName, false, LayerEnum.Default);

    }

    public void ShowYueKaState(YueKaState state)
    {
        SprUserSelfIcon.SetYueKaStatus(state, false, LayerEnum.NGUI);
        FeverSprUserSelfIcon.SetYueKaStatus(state, false, LayerEnum.NGUI);

        LabUserSelfName.SetYueKaStatus(state);
        FeverLabUserSelfName.SetYueKaStatus(state);
    }

    public void SetUserName(string Name)
    {
        LabUserSelfName.SetNickName( Name);

        FeverLabUserSelfName.SetNickName(Name);


    }

    /// <summary>
    /// 设置 用户 信息 隐藏显示
    /// </summary>
    /// <param name="isInFever"></param>
    public void SettUserInfoState( bool isInFever ) {
        // Exactly one panel is active at a time: true shows the fever panel and hides the normal
        // one.
        _gobjNorMarUserInfo.SetActive(!isInFever);
        _gobjFeverUserInfo.SetActive(isInFever);


    }

    #endregion
}
