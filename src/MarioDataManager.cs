/*
 * Holds one shared move speed, starting at 1, which SpeedUp raises by 0.5 up to 3. Callbacks
 * registered here are attached to the bindable property so they see each change.
 */
using BrireRel;
using DG.Tweening;
using System;

public class MarioDataManager : SingleTon<MarioDataManager>
{
    private BindableProperty<float> MoveSpeed = new BindableProperty<float>(true, 0);

    private Tweener tweener;

    public override void OnInitService()
    {
        MoveSpeed.Value = 1;
    }

    public void SpeedUp()
    {
        // Kills the previous tween first so a repeated tap does not leave an older tween still
        // changing MoveSpeed.
        tweener?.Kill();
        float fromSpeed = 1f;
        // Examples: 1 becomes 1.5, and 2.8 becomes 3 because the cap holds the speed at 3 or
        // below.
        float toSpeed = Math.Min(3f, MoveSpeed.Value + 0.5f);
        MoveSpeed.Value = toSpeed;

        tweener = MoveSpeed.TweenValue(fromSpeed, 0.5f).SetEase(Ease.Linear);
    }

    public void RegisterMoveSpeedEvent(BindablePropertyValueChangeDelegate<float>.CallBack callBack)
    {
        MoveSpeed.AddEvent(callBack);
    }

    public void UnregisterMoveSpeedEvent(BindablePropertyValueChangeDelegate<float>.CallBack callBack)
    {
        MoveSpeed.RemoveEvent(callBack);
    }
}
