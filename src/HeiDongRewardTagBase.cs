/*
 * Base for a clickable tag bound to one enum value. InitTag stores the click callback, OnClickTag
 * reports the tag's own value, and subclasses colour tagWidget in SetOnChooseTag.
 */
using System;
using UnityEngine;

public abstract class HeiDongRewardTagBase<T> : MonoBehaviour where T:struct, Enum
{
    [SerializeField]
    protected T rewardTag;
    [SerializeField]
    protected UIWidget tagWidget;
    protected Color32 choodeColor = new Color32(182, 186, 255,255);
    /// <summary>
    /// Unchosen tags are white at alpha 100 of 255, so they look faded.
    /// </summary>
    protected Color32 notChoodeColor = new Color32(255, 255, 255,100);
    private Action<T> mOnClickTag;

    public abstract void SetOnChooseTag(T? chooseTag);

    public void InitTag(Action<T> onClickTag)
    {
        mOnClickTag = onClickTag;
    }

    private void OnClickTag()
    {
        mOnClickTag?.Invoke(rewardTag);
    }
}
