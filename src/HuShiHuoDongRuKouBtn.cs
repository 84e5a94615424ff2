/*
 * Extends the base entry button with a chest-count badge. The label and the badge's visibility are
 * driven by a bindable count that is subscribed when the button is initialized.
 */
using BrireRel;
using UnityEngine;

public class HuShiHuoDongRuKouBtn : ChangZhuHuoDongRuKouBtn
{
    [SerializeField] private GameObject GobjHuShiShopBtnChestCountTips;
    [SerializeField] private UILabel LabHuShiShopBtnChestCountTips;

    private BindableProperty<int> mChestCount = new BindableProperty<int>();

    public override void InitBtn(System.Action onClickBtn)
    {
        base.InitBtn(onClickBtn);

        // Subscribing after base.InitBtn means SetHuShiChestCount updates the badge only once
        // InitBtn has run.
        mChestCount.AddEvent(RefreshHuShiChestCount);
    }

    private void RefreshHuShiChestCount(int count)
    {
        // The badge is visible only for a positive count. The label is written with the count in
        // every case.
        GobjHuShiShopBtnChestCountTips.SetActiveEx(count > 0);
        LabHuShiShopBtnChestCountTips.SetTextEx(count);
    }

    public void SetHuShiChestCount(int count)
    {
        mChestCount.Value = count;
    }
}
