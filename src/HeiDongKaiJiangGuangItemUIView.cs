/*
 * Exposes show/hide toggles for three child objects of one reward-light view: the opening effect,
 * the big-prize sound effect and the other sound effect.
 */
using BrireRel;
using UnityEngine;

public class HeiDongKaiJiangGuangItemUIView : ViewBase
{
	[SerializeField]
	private GameObject gobjOpenEffect;

	[SerializeField]
	private GameObject gobjDaJiangSFX;

	[SerializeField]
	private GameObject gobjNotDaJiangSFX;

	public void ShowOpenEffect(bool show)
	{
		gobjOpenEffect.SetActive(show);
	}

	public void ShowDaJiangSFX(bool show)
	{
		gobjDaJiangSFX.SetActiveEx(show);
	}

	public void ShowNotDaJiangSFX(bool show)
	{
		gobjNotDaJiangSFX.SetActiveEx(show);
	}
}
