/*
 * Shows a boss level as "Lv.N" and a reward count in a window, and toggles a close button object.
 */
using UnityEngine;
using BrireRel;

public class JXDGChcekShuXingWindowView : ViewBase
{
    [SerializeField]
    private UILabel _labBossLevel;

    [SerializeField]
    private UILabel _labRewardCount;

	[SerializeField]
	private GameObject gobjCloseGuide;//引导打开时 需要隐藏掉的关闭按钮

	public void SetBossRewardCount(int rewardCount)
    {
        this._labRewardCount.SetTextEx(rewardCount);
    }

    public void SetBossLevel(int Lv)
    {
        // Level 12 appears as "Lv.12".
        this._labBossLevel.SetTextEx(string.Format("Lv.{0}",Lv));
    }

	public void ShowGobjCloseGuide(bool show)
	{
		this.gobjCloseGuide.SetActiveEx(show);
	}

}
