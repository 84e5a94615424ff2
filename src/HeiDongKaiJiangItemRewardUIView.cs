/*
 * Adds a show/hide toggle for the review-reward button to the reward view.
 */
using UnityEngine;

public class HeiDongKaiJiangItemRewardUIView : HeiDongKaiJiangItemRewardUIViewBase
{
	[SerializeField]
	private GameObject gobjReviewRewardBtn;

	public void ShowGobjReviewRewardBtn(bool show)
	{
		gobjReviewRewardBtn.SetActive(show);
	}
}
