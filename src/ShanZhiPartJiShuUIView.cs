/*
 * Holds five serialized labels and has one setter per label. Each setter writes an integer count
 * through SetTextEx. The view model in this document registers these setters as count callbacks.
 */
using BrireRel;
using UnityEngine;
public class ShanZhiPartJiShuUIView : ViewBase
{
    [SerializeField]
    private UILabel labOwnHairCount;

    [SerializeField]
    private UILabel labTopCount;

    [SerializeField]
    private UILabel labHandsCount;

    [SerializeField]
    private UILabel labBottomCount;

    [SerializeField]
    private UILabel labShoseCount;

    /// <summary>
    /// This is the hair label's setter. The view model registers it on the FX count event.
    /// </summary>
    public void SetLabOwnHairCount(int sum)
    {
        labOwnHairCount.SetTextEx(sum);
    }

    public void SetLabTopCount(int sum)
    {
        labTopCount.SetTextEx(sum);
    }

    public void SetLabHandsCount(int sum)
    {
        labHandsCount.SetTextEx(sum);
    }

    public void SetLabBottomCount(int sum)
    {
        labBottomCount.SetTextEx(sum);
    }

    public void SetLabShoseCount(int sum)
    {
        labShoseCount.SetTextEx(sum);
    }
}
