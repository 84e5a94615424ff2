/*
 * Shows a progress bar with a whole-percent label and plays add or overflow effects on one shared
 * anchor transform.
 */
using BrireRel;
using UnityEngine;

public class WuSuoPuCangKuUIView : UIJinDuTiaoView
{
    [SerializeField]
    private Transform gobjAddEffect;

    [SerializeField]
    private UILabel labJinDu;

    public void ShowAddEffect(int addCount, bool isTenMode)
    {
        WuSuoPuAddXinPianEffect.ShowAddXinPianEffect(gobjAddEffect, addCount, isTenMode);
    }

    public void ShowMaxEffect()
    {
        WuSuoPuAddXinPianEffect.ShowAddXinPianOverflowEffect(gobjAddEffect);
    }

    public override void SetSlider(float JinDu)
    {
        base.SetSlider(JinDu);

        // The bar keeps the raw value, and only the label is raised, so 0.003 reads 1% instead of
        // rounding to 0% under P0, while exactly 0 still reads 0%.
        if (JinDu > 0 && JinDu < 0.01f)
        {
            JinDu = 0.01f;
        }
        labJinDu.SetTextEx(JinDu.ToStringEX("P0"));
    }
}
