/*
 * Animates a displayed collected count from its current value up to a stored target, then calls a
 * callback with that target. The target is kept XOR-masked with a random key, next to an MD5
 * string of the masked value, and the getter throws if that string no longer matches. The shown
 * number is a bindable property whose change handler, added in DoInitialize, rewrites labCollect.
 */
using BrireRel;
using DG.Tweening;
using System;
using UnityEngine;

public class ResultNewCollectItem : BrireRel.ViewBase
{
    [SerializeField]
    protected UILabel labCollect;

    /// <summary>
    /// The value the tweens drive; it starts at 0.
    /// </summary>
    protected BindableProperty<int> mCurCollect = new BindableProperty<int>(true, 0);

    protected DG.Tweening.Tweener tweener;
    protected Action<int> onCompleteTweenValue;
    private string _md5_CollectCache = "";
    private int _CollectCache;
    private int _CollectCacheKey;
    protected int CollectCache
    {
        // Example: storing 100 with key 7 keeps 100 ^ 7 = 99 and the MD5 of 99, and reading
        // returns 99 ^ 7 = 100. Random.Range with int bounds excludes the maximum, so keys run
        // from 0 to 65534.
        get
        {
            if (!_md5_CollectCache.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_CollectCache)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _CollectCache ^ _CollectCacheKey;
        }
        set
        {
            _CollectCacheKey = UnityEngine.Random.Range(0, 65535);
            _CollectCache = value ^ _CollectCacheKey;
            _md5_CollectCache = Core.Kernel.Cipher.MD5Ex.encrypt(_CollectCache);
        }
    }

    protected override void DoInitialize()
    {
        mCurCollect.AddEvent(x =>
        {
            labCollect.SetTextEx(x.ToString(JinxServerTimeServiceImpl.cultureInfo));
        }, -1, true);
    }

    public virtual void SetCollectCache(int value)
    {
        this.CollectCache = value;
    }

    public void SetOnCompleteTweenValue(Action<int> callback)
    {
        onCompleteTweenValue = callback;
    }

    /// <summary>
    /// A zero or negative target creates no tween and leaves tweener null; the display keeps its
    /// value and the callback fires at once.
    /// </summary>
    public virtual void StartTweenValue(float tweenTime)
    {
        if (CollectCache > 0)
        {
            tweener = DG.Tweening.DOTween.To(
                () => mCurCollect.Value,
                x => mCurCollect.Value = x,
                CollectCache, tweenTime).OnComplete(OnCompleteTweenValue);
        }
        else
        {
            OnCompleteTweenValue();
        }
    }

    /// <summary>
    /// With no tween, the display jumps to the target and the callback fires. With a running tween,
    /// Kill(true) completes it first, which triggers OnComplete, and the value is then set
    /// explicitly. A finished tween is left alone.
    /// </summary>
    public virtual void SkipTween()
    {
        if (tweener == null)
        {
            mCurCollect.Value = CollectCache;
            OnCompleteTweenValue();
        }
        else
        {
            if (!tweener.IsComplete())
            {
                tweener.Kill(true);
                mCurCollect.Value = CollectCache;
            }
        }
    }

    protected void OnCompleteTweenValue()
    {
        onCompleteTweenValue?.Invoke(CollectCache);
    }
}
