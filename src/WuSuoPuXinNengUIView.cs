/*
 * Shows a progress bar with a whole-percent label, an optional count label and a short add-count
 * effect.
 */
using BrireRel;
using UnityEngine;

public class WuSuoPuXinNengUIView : UIJinDuTiaoView
{
    [SerializeField]
    private GameObject gobjAddEffect;

    [SerializeField]
    private UILabel labAddCoun;

    [SerializeField]
    private UILabel labJinDu;

    [SerializeField]
    private UILabel labXinNengCount;

    protected override void DoInitialize()
    {
        base.DoInitialize();
        gobjAddEffect.SetActive(false);
    }

    public void ShowAddEffect(int addCount)
    {
        // Toggling off and then on re-triggers the effect object's enable. The text reads, e.g.,
        // +5 for 5 and -2 for -2.
        gobjAddEffect.SetActive(false);
        labAddCoun.SetTextEx($"{(addCount > 0 ? "+" : "")}{addCount}");
        gobjAddEffect.SetActive(true);
    }

    public override void SetSlider(float JinDu)
    {
        base.SetSlider(JinDu);

        // As in the other bar views, only the label is raised to 1%, so tiny nonzero values never
        // read 0%.
        if (JinDu > 0 && JinDu < 0.01f)
        {
            JinDu = 0.01f;
        }
        labJinDu.SetTextEx(JinDu.ToStringEX("P0"));
    }

    public void SetLabXinNengCount(int count)
    {
        // A count of zero or less clears the label.
        labXinNengCount.SetTextEx(count > 0 ? $"x{count}" : "");
    }
}
