/*
 * Shows each listed joystick button object only when local game data has the game controller
 * option open and a controller is connected. The check runs only when the view is enabled.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JoystickBtnView : ViewBase
{
    [SerializeField] private List<GameObject> JoystickBtn;
    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshJoystickBtnShow();
    }

    private void RefreshJoystickBtnShow()
    {
        // An empty list returns before any service is queried.
        if (JoystickBtn.Count == 0)
        {
            return;
        }
        bool GameControllerCon = JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().IsOpenGameController() && GameControllerChecker.GameControllerConnected.Value;
        for (int i = 0; i < JoystickBtn.Count; i++)
        {
            JoystickBtn[i].SetActive(GameControllerCon);
        }
    }
}
