/*
 * Shows the current and next skill values as multipliers: "x" followed by the float from
 * FaLaoHuHang.JieFaLaoFu, with two decimals.
 */
using UnityEngine;

[RequireComponent(typeof(XunBaoJiNengItemUIView))]
public class XunBaoShangYeJiNengUIViewModel : XunBaoJiNengItemUIViewModel {

    protected override void SetCurValue(string valueMi) {
        float value = FaLaoHuHang.JieFaLaoFu(valueMi);
        mUIView.SetLabCurValue("x" + value.ToStringEX("F2"));
    }

    protected override void SetNextValue(string valueMi) {
        float value = FaLaoHuHang.JieFaLaoFu(valueMi);
        mUIView.SetLabNextValue("x" + value.ToStringEX("F2"));
    }
}
