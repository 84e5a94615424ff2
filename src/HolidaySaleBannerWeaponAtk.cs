/*
 * Shows the weapon's UIChuShiMeiLi and UITopMeiLi as "a/b" and shows the view, or hides it when
 * data is null.
 */
using BrireRel;
using UnityEngine;

public class HolidaySaleBannerWeaponAtk : ViewBase
{
	[SerializeField]
	private UILabel labAtk;

	public void SetLabAtk(ZuoLuoData data)
	{
		if (data == null)
		{
			DoHide();
		}
		else
		{
			this.labAtk.SetTextEx($"{data.UIChuShiMeiLi}/{data.UITopMeiLi}");
			DoShow();
		}
	}
}
