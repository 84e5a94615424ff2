/*
 * Fills a level-up panel with the level, the current and next values, an upgrade price and a red
 * point. The value labels use localized text from the data service. The panel also swaps between
 * the upgrade and max buttons.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// 2022-8-9
/// 因为要求把工厂系统和攻击暴击系统的UI做的一样 所以所有UI都一样
/// 但是逻辑有不一样的，需要给逻辑层面预留拓展
/// </summary>
public class JXDGShuXingLevelUpView : ViewBase
{
    [SerializeField]
    private UILabel labLevel;

    [SerializeField]
    private UILabel labCurValue;

    [SerializeField]
    private UILabel labNextValue;

    [SerializeField]
    private UILabel labShengJiBtnPrice;

    [SerializeField]
    private GameObject gobjShengJiBtnRedPoint;

    [SerializeField]
    private GameObject gobjShengJiBtn;

    [SerializeField]
    private GameObject gobjMaxBtn;

	[SerializeField]
	private GameObject gobjGuideQuanQuan;//引导的时候出现的圈圈view

	public void SetLabLevel(int level)
    {
        // Level 5 appears as "Lv5", with no dot.
        labLevel.SetTextEx(string.Format("Lv{0}",level));
    }

    public void SetLabCurValue(int value)
    {
        // The label is the "GongChang_CurLevel" language entry, a colon, then the value.
        labCurValue.SetTextEx(string.Format("{0}:{1}",JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_CurLevel"), value));
    }

    public void SetLabNextValue(int value)
    {
		// Zero or below hides the next-value label, and a positive value shows it again, so the
		// label comes back after being hidden.
		if (value <= 0)
		{
			labNextValue.gameObject.SetActive(false);
		}
		else
		{
			labNextValue.SetTextEx(string.Format("{0}:{1}",JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GongChang_NextLevel"), value));
			labNextValue.gameObject.SetActive(true);
		}
    }

    public void SetLabShengJiBtnPrice(int price)
    {
        labShengJiBtnPrice.SetTextEx(price);
    }

    public void SetMaxStatus(bool isMax)
    {
        // The two buttons are opposites, so exactly one shows.
        gobjShengJiBtn.SetActiveEx(!isMax);
        gobjMaxBtn.SetActiveEx(isMax);
    }

    public void ShowRedPoint(bool show)
    {
        gobjShengJiBtnRedPoint.SetActiveEx(show);
    }

	public void ShowGobjGuideQuanQuan(bool show)
	{
		this.gobjGuideQuanQuan.SetActiveEx(show);
	}
}
