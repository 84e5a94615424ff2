/*
 * A sale item view that adds a double or normal background and a bonus count label to its base.
 */
using BrireRel;
using UnityEngine;

public class HeiDongCuXiaoItemUIView : HeiDongCuXiaoItemUIViewBase
{
    [SerializeField] GameObject gobjDoubleBg;
    [SerializeField] GameObject gobjNormalBg;
    [SerializeField] UILabel labSongCount;

    public void SetDoubleState(bool isDouble)
    {
        gobjDoubleBg.SetActive(isDouble);
        gobjNormalBg.SetActive(!isDouble);
    }

    /// <summary>
    /// The count is shown with a plus sign, so 5 reads "+5".
    /// </summary>
    public void SetLabSongCount(int count)
    {
        labSongCount.SetTextEx($"+{count}");
    }
}
