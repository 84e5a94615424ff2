/*
 * Renders the gift panel for its view model: three item views, a background and close button for
 * window mode, a buy-or-got toggle, and three price buttons of which at most one is active. Each
 * setter forwards straight to serialized child objects and keeps no state of its own, so the
 * caller supplies every value.
 */
using BrireRel;
using UnityEngine;

public class JinxMarketNoAdGiftUIView : ViewBase
{
	[SerializeField]
	private JinxMarketNoAdGiftItemUIView FreeCoin = null;

	[SerializeField]
	private JinxMarketNoAdGiftItemUIView Rebrith = null;

	[SerializeField]
	private JinxMarketNoAdGiftItemUIView Battle3 = null;

	[SerializeField]
	private GameObject Bg = null;

	[SerializeField]
	private GameObject CloseButton = null;

	[SerializeField]
	private GameObject gobjBuyBtn = null;

	[SerializeField]
	private GameObject gobjGot = null;

	[SerializeField]
	private GameObject gobjWin = null;

	//价格按钮
	[SerializeField]
	protected BuyButtonUIView ZhiGouBuyBtn = null;

	[SerializeField]
	protected BuyButtonUIView DianQuanBuyBtn = null;

	[SerializeField]
	protected BuyButtonUIView DouZuanBuyBtn = null;

	public void SetFreeCoinChangeReward(string spriteName, AtlasTypes atlasTypes, int count)
	{
		this.FreeCoin.SetChangeReward(spriteName, atlasTypes, count);
	}

	public void SetRebrithChangeReward(string spriteName, AtlasTypes atlasTypes, int count)
	{
		this.Rebrith.SetChangeReward(spriteName, atlasTypes, count);
	}

	public void SetBattle3ChangeReward(string spriteName, AtlasTypes atlasTypes, int count)
	{
		this.Battle3.SetChangeReward(spriteName, atlasTypes, count);
	}

	public void ShowFreeCoin(bool isOwn)
	{
		this.FreeCoin.SetItemStatus(isOwn);
	}

	public void ShowRebrith(bool isOwn)
	{
		this.Rebrith.SetItemStatus(isOwn);
	}

	public void ShowBattle3(bool isOwn)
	{
		this.Battle3.SetItemStatus(isOwn);
	}

	public void SetIntroBtnStatus(bool show)
	{
		this.FreeCoin.ShowIntroBtn(show);
		this.Rebrith.ShowIntroBtn(show);
		this.Battle3.ShowIntroBtn(show);
	}

	public void ShowBg(bool show)
	{
		this.Bg.SetActiveEx(show);
		this.CloseButton.SetActiveEx(show);
		if (show)
		{
			// Scaling happens only on show and hiding leaves it as is; since it sets 0.9 rather
			// than multiplying, repeated shows do not compound.
			this.gobjWin.transform.localScale = Vector3.one * 0.9f;
		}
	}

	public void SetIsGot(bool isGot)
	{
		// The buy button and the got marker are always opposite, so exactly one of them is
		// visible.
		this.gobjBuyBtn.SetActiveEx(!isGot);
		this.gobjGot.SetActiveEx(isGot);
	}

	public void SetDianQuanPrice(string jiage)
	{
		// The DianQuan and ZhiGou setters skip an unassigned button, while the DouZuan setters
		// below call theirs directly.
		if (this.DianQuanBuyBtn != null)
		{
			this.DianQuanBuyBtn.SetLabPrice(jiage);
		}
	}

	public void SetZhiGouPrice(string jiage)
	{
		if (this.ZhiGouBuyBtn != null)
		{
			this.ZhiGouBuyBtn.SetLabPrice(jiage);
		}
	}

	public void SetLabDouZuanPrice(string price)
	{
		this.DouZuanBuyBtn.SetLabPrice(price);
	}

	public void SetLabYuanJiaDouZuanPrice(string price)
	{
		this.DouZuanBuyBtn.SetLabYuanJia(price);
	}

	public void ShowGobjDouZuanYuanJia(bool show)
	{
		this.DouZuanBuyBtn.ShowGobjYuanJia(show);
	}

	public void SetBuyButtonStatus(bool canUseDianQuan, bool canUseDouZuan)
	{
		// Exactly one button ends up active: DianQuan when allowed, otherwise DouZuan if allowed,
		// else ZhiGou; for example (false, true) shows only DouZuan.
		if (canUseDianQuan)
		{
			this.DianQuanBuyBtn.SetActiveEx(true);
			this.ZhiGouBuyBtn.SetActiveEx(false);
			this.DouZuanBuyBtn.SetActiveEx(false);
		}
		else
		{
			this.DianQuanBuyBtn.SetActiveEx(false);
			this.ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
			this.DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
		}
	}
}
