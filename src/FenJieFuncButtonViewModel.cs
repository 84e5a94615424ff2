/*
 * Sends two counts to the function button view: Count goes to its count label, and CostCount goes
 * to its main label.
 */
using UnityEngine;

[RequireComponent(typeof(FenJieFuncButtonView))]
public class FenJieFuncButtonViewModel : BrireRel.ViewModeBase<FenJieFuncButtonView>
{
	protected override void OnInite()
	{

	}

	protected override void OnRest()
	{

	}

	public void SetHuoDeBitBShuLiang(int Count,int CostCount)
    {
        mUIView.SetBitShuLiangLab(Count);
        mUIView.SetUILabel(CostCount);
    }
}
