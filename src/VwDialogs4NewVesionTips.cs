/*
 * Makes the new-version tip visible only when GameGate reports isNewApp, and checks again at each
 * show.
 */
using UnityEngine;
using BrireRel;

public class VwDialogs4NewVesionTips : ViewBase
{
    [SerializeField] GameObject GobjNewVesionTips;

    public sealed override void Call4Init()
    {
        base.Call4Init();

        GobjNewVesionTips.SetActive(GameGate.sharedInstance.isNewApp);
    }

    public sealed override void Call4Show()
    {
        base.Call4Show();
        GobjNewVesionTips.SetActive(GameGate.sharedInstance.isNewApp);
    }

    void ShowDownNewPackage()
    {
        // The page is given a callback that calls SetAndBackBthQuitGame.
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewVersionPage(() => AlneNorADManager.SetAndBackBthQuitGame());
    }
}
