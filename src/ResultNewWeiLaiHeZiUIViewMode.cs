/*
 * Drives the currency box display with a bindable count whose change event writes the formatted
 * number to the view. It offers an animated setter, an instant setter, and an icon setter that
 * passes the icon on to the box controller.
 */
using BrireRel;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(ResultNewWeiLaiHeZiUIView))]
public class ResultNewWeiLaiHeZiUIViewMode : ViewModeBase<ResultNewWeiLaiHeZiUIView>
{
    private BindableProperty<int> mHuoBiCount = new BindableProperty<int>(true, 0);

    [SerializeField]
    private WeiLaiHeZiUIController HeZiUI;

    protected override void OnInite()
    {
        // Every change to the count, including each step of a tween, reformats the label in the
        // shared culture.
        mHuoBiCount.AddEvent(value =>
        {
            mUIView.SetHuoBiCount(value.ToString(JinxServerTimeServiceImpl.cultureInfo));
        });
    }

    public override void AutoRefreshData()
    {
    }

    protected override void OnRest()
    {
    }

    /// <summary>
    /// Animates from the current value to count over 0.5 seconds; for example, going from 0 to 100
    /// shows the integers in between as the tween sets Value.
    /// </summary>
    public void TweenHuoBiCount(int count)
    {
        DOTween.To(() => mHuoBiCount.Value, x => mHuoBiCount.Value = x, count, 0.5f);
    }

    /// <summary>
    /// Sets the count at once, with no animation.
    /// </summary>
    public void SetHuoBi(int count)
    {
        mHuoBiCount.Value = count;
    }

    public void SetHuoBiIcon(GoodsInfo HuoBiGoodsId)
    {
        HeZiUI.InitHeZi(HuoBiGoodsId);
    }

    void ClickItem()
    {

    }
}
