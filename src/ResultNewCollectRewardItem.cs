/*
 * Extends the collect counter with an icon, a percentage label, and a second "+" counter that
 * animates to its own masked target alongside the base one. Start and skip calls run the base
 * behaviour first, then repeat the same pattern on the extra counter. StartTweenDuoBei tweens both
 * counters again toward their targets multiplied by a factor, only after SetCanUse3Bei(true).
 */
using BrireRel;
using DG.Tweening;
using System;
using UnityEngine;

public class ResultNewCollectRewardItem : ResultNewCollectItem
{
    [SerializeField]
    private UISprite sprIcon;
    [SerializeField]
    private GameObject gobjBuff;
    [SerializeField]
    private UILabel labBuff;
    [SerializeField]
    private UILabel labAdd;

    /// <summary>
    /// The value shown by labAdd; its handler, added in DoInitialize, writes it with a "+" prefix,
    /// and the label starts hidden.
    /// </summary>
    BindableProperty<int> mAddCount = new BindableProperty<int>(true, 0);

    bool canUse3Bei;

    private string _md5_BuffAddItemCount = "";
    private int _BuffAddItemCount;
    private int _BuffAddItemCountKey;
    /// <summary>
    /// Uses the same key-and-hash masking as CollectCache. DoInitialize stores 0 here, so the
    /// getter finds a matching hash even before SetButtonAddItemCount is called.
    /// </summary>
    private int BuffAddItemCount 
    {
        get {
            if (!_md5_BuffAddItemCount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_BuffAddItemCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _BuffAddItemCount ^ _BuffAddItemCountKey;
        }
        set
        {
            _BuffAddItemCountKey = UnityEngine.Random.Range(0, 65535);
            _BuffAddItemCount = value ^ _BuffAddItemCountKey;
            _md5_BuffAddItemCount = Core.Kernel.Cipher.MD5Ex.encrypt(_BuffAddItemCount);
        }
    }

    DG.Tweening.Tweener addTweener;

    protected override void DoInitialize()
    {
        base.DoInitialize();
        BuffAddItemCount = 0;
        mAddCount.AddEvent(value =>
        {
            labAdd.SetTextEx("+" + IntTool.ToStringEX(value));
        }, -1, false);
        labAdd.SetActiveEx(false);
    }

    /// <summary>
    /// A null GoodsInfo hides the icon instead of setting a sprite.
    /// </summary>
    public void SetRewardIcon(GoodsInfo goodsId)
    {
        if (goodsId == null)
        {
            sprIcon.SetActiveEx(false);
        }
        else
        {
            sprIcon.SetActiveEx(true);
            sprIcon.spriteName_UIAtlas(goodsId);
        }
    }

    public void SetBuff(int buffCount)
    {
        // Only the container's visibility depends on buffCount > 0; the label text, the formatted
        // count followed by "%", is written for any value.
        gobjBuff.SetActiveEx(buffCount > 0);
        labBuff.SetTextEx(IntTool.ToStringEX(buffCount) + "%");
    }

    /// <summary>
    /// Sets the target of the "+" counter, not the base count.
    /// </summary>
    public void SetButtonAddItemCount(int value)
    {
        BuffAddItemCount = value;
    }

    public void SetCanUse3Bei(bool can)
    {
        canUse3Bei = can;
    }

    public override void StartTweenValue(float tweenTime)
    {
        // The extra tween has no OnComplete, so the completion callback tracks only the base
        // counter. Both counters use the same tweenTime, so they finish together.
        base.StartTweenValue(tweenTime);
        if (BuffAddItemCount > 0)
        {
            addTweener = DG.Tweening.DOTween.To(
                () => mAddCount.Value,
                x => mAddCount.Value = x,
                BuffAddItemCount, tweenTime);
        }
    }

    public override void SkipTween()
    {
        base.SkipTween();
        if (BuffAddItemCount > 0)
        {
            if (addTweener == null)
            {
                // With no add tween but a positive target, the "+" display jumps straight to the
                // target.
                mAddCount.Value = BuffAddItemCount;
            }
            else
            {
                if (!addTweener.IsComplete())
                {
                    addTweener.Kill(true);
                    mAddCount.Value = BuffAddItemCount;
                }
            }
        }
    }

    public void StartTweenDuoBei(float tweenTime, int beiShu)
    {
        // Example: with a target of 50 and beiShu 3, the base counter tweens from its shown value
        // to 150. A beiShu of 1 or less, or canUse3Bei false, does nothing.
        if (canUse3Bei && beiShu > 1)
        {
            if (CollectCache > 0)
            {
                DG.Tweening.DOTween.To(
                    () => mCurCollect.Value,
                    x => mCurCollect.Value = x,
                    CollectCache * beiShu, tweenTime);
            }

            if (BuffAddItemCount > 0)
            {
                DG.Tweening.DOTween.To(
                    () => mAddCount.Value,
                    x => mAddCount.Value = x,
                    BuffAddItemCount * beiShu, tweenTime);
            }
        }
    }
}
