/*
 * Shows the level number before and after a difficulty increase, formatting both according to the
 * play mode. It hides itself when the "difficulty_up" animation event fires, then brings back the
 * pause button and allows the share window to pop up on its own again.
 */
using BrireRel;

using UnityEngine;
public class DiffcultUpTipsView : LevelNumberView
{
    [SerializeField] private UILabel _lastLevelNumber;

    [SerializeField]
    private AnimationEventControl _animationEvent;

    protected override void DoInitialize()
    {
        base.DoInitialize();
        _animationEvent.IniteAnimaitonEvent(HideGameobject, "difficulty_up", -1f, false);

    }

    public override void SetUILabel(int Value)
    {
        switch (CurePlayMode)
        {
            case GAMEPLAYMODE.NORMALE:
            case GAMEPLAYMODE.POPUPEVENT:

                // Normal and popup-event modes pad to two digits, so 7 shows as "07" and the
                // previous level as "06". The spring-festival and default branches both show plain
                // numbers.
                Lable.SetTextEx(StringTool.Format("{0:D2}", Value));
                _lastLevelNumber.SetTextEx(StringTool.Format("{0:D2}", Value - 1));

                break;
            case GAMEPLAYMODE.CHUNJIE:
            case GAMEPLAYMODE.CHUNJIE_LAST:
                Lable.SetTextEx(Value.ToStringEX());
                _lastLevelNumber.SetTextEx((Value - 1).ToStringEX());

                break;
            default:
                Lable.SetTextEx(Value.ToStringEX());
                _lastLevelNumber.SetTextEx((Value - 1).ToStringEX());
                break;
        }
    }

    /// <summary>
    /// Runs from the animation event registered in DoInitialize, not from the view model.
    /// </summary>
    private void HideGameobject()
    {
        DoHide();

        GameBattleManager.instance.ShowPauseBth();

        ScreenshotTool.SetCanAutoPopupShareWindow(true);

    }
}
