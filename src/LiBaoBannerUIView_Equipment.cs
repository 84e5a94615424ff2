/*
 * Equipment banner view that adds an attack label, a bonus label shown with "%" appended, and an
 * effect object that the view model enables for special weapons.
 */
using UnityEngine;
using BrireRel;

public class LiBaoBannerUIView_Equipment : LiBaoBannerUIView
{
    [SerializeField] UILabel labAtk;
    [SerializeField] UILabel labJiaCheng;
    [SerializeField] GameObject gobjEffect;
    public void SetLabAtk(string value)
    {
        labAtk.SetTextEx(value);
    }
    public void SetLabJiaCheng(string value)
    {
        labJiaCheng.SetTextEx(value + "%");
    }
    public void ShowGobjEffect(bool show)
    {
        gobjEffect.SetActiveEx(show);
    }
}
