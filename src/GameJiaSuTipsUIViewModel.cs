/*
 * Shows a speed-up tip with localized text and closes it one second after each show through a
 * coroutine started by name. Showing again while a close is pending cancels that close first, so
 * the one-second timer restarts from the latest show. Disabling or destroying the component also
 * stops the timer.
 */
using UnityEngine;
using System.Collections;
using BrireRel;

[RequireComponent(typeof(GameJiaSuTipsUIView))]
public class GameJiaSuTipsUIViewModel : ViewModeBase<GameJiaSuTipsUIView>
{

    #region ui继承

    public override void AutoRefreshData()
    {

    }
    protected override void OnRest()
    {

    }

    #endregion

    #region 重写基类


    protected override void OnInite()
    {
        mUIView.IniteColor();
        HideView();
        mUIView.SetLabJiaSuText(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Game_SpeedUp_UI_Name"));
    }

    protected override void OnReadyShowView()
    {
        base.OnReadyShowView();
        mUIView.RestLabAlpha();
        StopCoroutine("DelayCloseSpeedUp");
    }
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        // The timer starts only after the view has finished showing, not when showing begins.
        StartCoroutine("DelayCloseSpeedUp");
    }

    IEnumerator DelayCloseSpeedUp()
    {
        yield return new WaitForSeconds(1f);
        HideView();
    }

    void OnDisable()
    {
        StopCoroutine("DelayCloseSpeedUp");
    }

    public void OnDestroy()
    {
        StopCoroutine("DelayCloseSpeedUp");
    }
    #endregion

    #region 业务逻辑


    public void SetJiaSuTipsUIState(bool isInfever)
    {
        mUIView.SetJiaSuTipsUIState(isInfever);
    }
    #endregion

}
