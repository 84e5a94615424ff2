/*
 * Loot counter view: a count with an icon, a max tag, and a full icon that uses the same sprite.
 * Each count change resets the scale and plays a short punch tween on GobjViewm. The tween is kept
 * in hotSeque so that hiding can kill it. Fever state tints the label and the icon.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ZhanLiPinItemView : UISprLabView
{
    [SerializeField] private GameObject IsMaxTag;
    
    
    [SerializeField] UISprite FullIcon;
	/// <summary>
	/// Kills any running tween and resets the scale, so a view shown again starts at normal size.
	/// </summary>
	public override sealed void DoHide()
	{
		base.DoHide();
		stopEffect();
		HuiFuBefroeTweenScale();
	}



	public void SetUIState(bool isInFever)
    {
        Color curColor = isInFever ? PostEffectFever.FeverColor : Color.white;
        SetLabColor(curColor);
        SetICONColor(curColor);
    }

    /// <summary>
    /// 设置或者获取这个文本上显示的数量
    /// </summary>
    /// <param name="val"></param>
    public void SetRewardCount(int val)
    {
        // Resetting first makes the tween start from scale 1 even if an earlier punch was cut off
        // partway.
        HuiFuBefroeTweenScale();
        SetUILabel(val.ToString());
        GetRewardTweenICONEffect();
    }

    public void ShowMaxTag(bool show)
    {
        IsMaxTag.SetActiveEx(show);
    }
    
    /// <summary>
    /// 设置文本颜色
    /// </summary>
    /// <param name="PColor"></param>
    private void SetLabColor(Color32 PColor)
    {
        Lable.SetColorEx(PColor);
    }

    /// <summary>
    /// 设置图片颜色
    /// </summary>
    /// <param name="PColor"></param>
    private void SetICONColor(Color32 PColor)
    {
        Sprite.SetColorEx(PColor);
    }
    
    
    
    /// <summary>
    /// 拾取非全屏拾取物时候 UI的动作 当图片产生数量变化的时候执行
    /// </summary>
    void GetRewardTweenICONEffect()
    {
        // Scales up to 1.3 in 0.05 s, then back to 1 in 0.05 s, 0.1 s in all.
        hotSeque = DOTween.Sequence();
        hotSeque.Append(
            DOTween.To(() => { return GobjViewm.transform.localScale; },
                (x) => { GobjViewm.transform.localScale = x; }, Vector3.one * 1.3f, 0.05f));
        hotSeque.Append(DOTween.To(() => { return GobjViewm.transform.localScale; },
            (x) => { GobjViewm.transform.localScale = x; }, Vector3.one, 0.05f));
        hotSeque.Play();
    }

    private Sequence hotSeque;

    private void stopEffect()
    {
        if (hotSeque != null)
        {
            hotSeque.Kill();
            hotSeque = null;
        }
    }

    /// <summary>
    /// 恢复缩放 因为是自己播放Dotween动画的
    /// </summary>
    void HuiFuBefroeTweenScale()
    {
        GobjViewm.transform.localScale = Vector3.one;
    }

    public override void SetSprite(string SpritName, AtlasTypes temp)
    {
        base.SetSprite(SpritName, temp);
        // The full icon always mirrors the main icon sprite.
        FullIcon.spriteName_UIAtlas(SpritName, temp);
    }
}
