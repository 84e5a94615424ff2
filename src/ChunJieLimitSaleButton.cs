/*
 * Passes prices, original-price visibility and a countdown to two BuyButtonUIView children, one
 * for direct purchase and one for DianQuan purchase, and forwards buy clicks to a callback set by
 * the owner.
 */
using System;
using BrireRel;
using UnityEngine;

public class ChunJieLimitSaleButton : MonoBehaviour
{
	[SerializeField]
	DaoJishiTool DaoJishi;
	[SerializeField]
	BuyButtonUIView ZhiGouBuyBtn;
	[SerializeField]
	BuyButtonUIView DianQuanBuyBtn;

	Action mOnBuyButtonClicked;

	public void SetOnBuyButtonClickedCallback(Action callback)
	{
		mOnBuyButtonClicked = callback;
	}

	public void SetLabZhiGouPrice(string price)
	{
		this.ZhiGouBuyBtn.SetLabPrice(price);
	}

	public void SetLabDianQuanPrice(string price)
	{
		this.DianQuanBuyBtn.SetLabPrice(price);
	}

	public void SetLabYuanJiaZhiGouPrice(string price)
	{
		this.ZhiGouBuyBtn.SetLabYuanJia(price);
	}

	public void SetLabYuanJiaDianQuanPrice(string price)
	{
		this.DianQuanBuyBtn.SetLabYuanJia(price);
	}

	public void ShowGobjZhiGouYuanJia(bool show)
	{
		this.ZhiGouBuyBtn.ShowGobjYuanJia(show);
	}

	public void ShowGobjDianQuanYuanJia(bool show)
	{
		this.DianQuanBuyBtn.ShowGobjYuanJia(show);
	}

	/// <summary>
	/// The two buttons are exclusive: true shows only the DianQuan button, false shows only the
	/// ZhiGou button.
	/// </summary>
	public void SetBuyStatus(bool canUseDianQuan)
	{
		this.DianQuanBuyBtn.SetActiveEx(canUseDianQuan);
		this.ZhiGouBuyBtn.SetActiveEx(!canUseDianQuan);
	}

	public void SetDaoJiShi(DateTime endTime, Action onTimeOut)
	{
		// When DaoJishi is unassigned, no countdown runs and onTimeOut is never registered.
		if (DaoJishi != null)
		{
			DaoJishi.enabled = true;
			DaoJishi.StartRefreshDaoJiShi(endTime, onTimeOut);
			DaoJishi.gameObject.SetActive(true);
		}
	}

	void ClickBuyButton()
	{
		// Does nothing until SetOnBuyButtonClickedCallback has stored a callback.
		mOnBuyButtonClicked?.Invoke();
	}
}
