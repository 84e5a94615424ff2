/*
 * Shows one of three chest models matching the earnings tier, plus a red point for the middle and
 * top tiers, and toggles a guidance ring.
 */
using UnityEngine;
using BrireRel;
/// <summary>
/// 展示挂机收益时， 中间过渡使用 小中大的 箱子的模型展示
/// </summary>
public class JXDGGuaJiShouYiChestModelShowView : ViewBase
{
    [SerializeField]
    private GameObject gobjMaxShouYi;

    [SerializeField]
    private GameObject gobjMidShouYi;

    [SerializeField]
    private GameObject gobjLowShouYi;

	[SerializeField]
	private GameObject gobjRedPoint;

	[SerializeField]
	private GameObject gobjGuideQuanQuan;//引导的时候出现的圈圈view

	public void ShowGobjGuideQuanQuan(bool show)
	{
		this.gobjGuideQuanQuan.SetActiveEx(show);
	}

	public void SetShouYiTypeShow(GJShouYiShuLiangType curType)
    {
        // Each flag compares against one tier, so exactly one model shows for Max, Mid or Low and
        // none for any other value; the red point follows Mid and Max only.
        gobjMaxShouYi.SetActive(curType == GJShouYiShuLiangType.Max);
        gobjMidShouYi.SetActive(curType == GJShouYiShuLiangType.Mid);
        gobjLowShouYi.SetActive(curType == GJShouYiShuLiangType.Low);

		gobjRedPoint.SetActive(curType == GJShouYiShuLiangType.Mid || curType == GJShouYiShuLiangType.Max);
    }
}
