/*
 * Shows a boss level as "Lv.N" on a button and toggles its ring object.
 */
using UnityEngine;
using BrireRel;

public class JXDGCheckShuXingBthView : ViewBase
{
    [SerializeField]
    private UILabel _labelBossLevel;

	[SerializeField]
	private GameObject gobjGuideQuanQuan;//引导的时候出现的圈圈view

	public void SetBossLevel(int Level)
    {
        this._labelBossLevel.SetTextEx(string.Format("Lv.{0}", Level));
    }

	public void ShowGobjGuideQuanQuan(bool show)
	{
		this.gobjGuideQuanQuan.SetActiveEx(show);
	}
}
