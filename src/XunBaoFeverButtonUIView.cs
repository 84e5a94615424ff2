/*
 * Toggles two pairs of game objects on the fever button: the fever entry against its cooldown, and
 * the countdown against the refresh button; each setter shows one of a pair and hides the other.
 */
using UnityEngine;

public class XunBaoFeverButtonUIView : BrireRel.ViewBase
{
    #region Variable

    [SerializeField]
    private GameObject gobjFever;
    [SerializeField]
    private GameObject gobjCoolDown;

    [SerializeField]
    private GameObject gobjDaoJiShi;
    [SerializeField]
    private GameObject gobjRefreshBtn;

    #endregion

    #region Prop Public Function

    public void SetFeverState(bool canStartFever)
    {
        gobjFever.SetActive(canStartFever);
        gobjCoolDown.SetActive(!canStartFever);
    }
    
    public void ShowRefreshBtn(bool show)
    {
        gobjDaoJiShi.SetActive(!show);
        gobjRefreshBtn.SetActive(show);
    }
    #endregion
}
