/*
 * Shows holiday sales one banner at a time, with a row of tag buttons, one per sale. The selected
 * position is kept in the shared BaseHolidaySaleHomeBtn.RandomIndex. ShowBanner reads it to load
 * that sale's banner prefab. Tag clicks and next/previous clicks go through ChangeIndex, and
 * onChange blocks further navigation while a banner loads. When a reward page closes,
 * OnCloseChestUi moves on to the next unbought sale or closes the page. ShowWindow must run first,
 * because it stores the close callback and builds the tags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class BaseLimitSalePage : MonoBehaviour
{
	public const string HomePrefabName = "UI/HomeLimitSale/HomeBaseLimitSalePage";

	/// <summary>
	/// A property, so the service is fetched from the factory on every access rather than cached.
	/// </summary>
	private HolidaySaleDataManager _dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService();

	[SerializeField]
	private Transform bannerParent;
	[SerializeField]
	private Transform tagParent;
	[SerializeField]
	private GameObject tag;

	private GameObject curBanner;
	private Action mOnCloseWindow;

	private List<BaseLimitSaleTagButton> TagButtons = new List<BaseLimitSaleTagButton>();

	/// <summary>
	/// True while ChangeIndex or OnCloseChestUi awaits ShowBanner, so a second click cannot start
	/// another load before curBanner is replaced.
	/// </summary>
	private bool onChange;

	public async void ShowWindow(Action onShowWindow, Action onCloseWindow)
	{
		_dataManager.BaseSaleStartDaoJiShi();
		this.mOnCloseWindow = onCloseWindow;
		List<string> sales = _dataManager.GetBaseHolidaySale();
		for (int i = 0; i < sales.Count; i++)
		{
			// The tag gets index i, so its click reports the sale's position in the
			// GetBaseHolidaySale list.
			var tagButton = UnityEngine.Object.Instantiate(tag, tagParent);
			tagButton.transform.localPosition = Vector3.zero;
			tagButton.transform.localEulerAngles = Vector3.zero;
			tagButton.transform.localScale = Vector3.one;
			var button = tagButton.GetComponent<BaseLimitSaleTagButton>();
			button.InitButton(i, OnTagClicked);
			this.TagButtons.Add(button);
		}
		tagParent.GetComponent<UIGrid>().repositionNow = true;
		// onShowWindow fires only after the first banner has finished loading.
		await ShowBanner();
		onShowWindow?.Invoke();
	}

	void RefreshTag()
	{
		for (int i = 0; i < TagButtons.Count; i++)
		{
			TagButtons[i].RefreshButtonState();
		}
	}

	async void ChangeIndex(int index)
	{
		onChange = true;
		// RandomIndex is shared state, and writing it is what selects the sale that ShowBanner
		// loads.
		BaseHolidaySaleHomeBtn.RandomIndex.Value = index;
		await ShowBanner();
		onChange = false;
	}

	void OnTagClicked(int index)
	{
		if (onChange)
		{
			return;
		}
		ChangeIndex(index);
	}

	void ClickNext()
	{
		if (onChange)
		{
			return;
		}
		if (TryGetNextCanBuySale(BaseHolidaySaleHomeBtn.RandomIndex.Value, out int index))
		{
			ChangeIndex(index);
		}
	}

	void ClickPrevious()
	{
		if (onChange)
		{
			return;
		}
		if (TryGetPreviousCanBuySale(BaseHolidaySaleHomeBtn.RandomIndex.Value, out int index))
		{
			ChangeIndex(index);
		}
	}

	async Task ShowBanner()
	{
		if(this.curBanner != null)
		{
			UnityEngine.Object.Destroy(curBanner);
		}

		List<string> sales = _dataManager.GetBaseHolidaySale();
		// Assumes RandomIndex is within the sales list; an out-of-range value throws here.
		var data = _dataManager.GetSaleDataBySaleID(sales[BaseHolidaySaleHomeBtn.RandomIndex.Value]);
		// The old banner is already destroyed, so nothing is shown while the new prefab loads.
		curBanner = await bannerParent.AddChildEx(data.HomePerfeabName);
		var model = curBanner.GetComponent<HolidaySaleBannerUIViewModel>();
		// With OldSale, the banner's reward-close handler skips its own CloseWindow and leaves
		// OnCloseChestUi to decide what comes next.
		model.SetHolidaySaleOpenType(HolidaySaleOpenType.OldSale);
		model.ShowSaleBanner(data, null, OnCloseChestUi, CloseWindow);
	}

	async void OnCloseChestUi()
	{
		RefreshTag();
		// If a sale is still unbought, show it. Otherwise close through the banner, which reports
		// the buy state to CloseWindow, or close directly if there is no banner.
		if (TryGetNextCanBuySale(BaseHolidaySaleHomeBtn.RandomIndex.Value, out int index))
		{
			this.onChange = true;
			BaseHolidaySaleHomeBtn.RandomIndex.Value = index;
			await ShowBanner();
			this.onChange = false;
		}
		else if (this.curBanner != null)
		{
			this.curBanner.GetComponent<HolidaySaleBannerUIViewModel>().CloseWindow();
		}
		else
		{
			CloseWindow(false);
		}
	}

	/// <summary>
	/// Searches forward with wrap-around and skips curIndex itself. Example: 4 sales, curIndex 2,
	/// sale 3 bought, so it checks 3 and then 0, and returns 0. Returns false with index 0 when
	/// every other sale is bought.
	/// </summary>
	bool TryGetNextCanBuySale(int curIndex, out int index)
	{
		index = 0;
		var sales = _dataManager.GetBaseHolidaySale();
		for (int i = curIndex + 1; i < sales.Count; i++)
		{
			if (_dataManager.GetHolidaySaleIsBuy(sales[i]) == false)
			{
				index = i;
				return true;
			}
		}

		for (int i = 0; i < curIndex; i++)
		{
			if (_dataManager.GetHolidaySaleIsBuy(sales[i]) == false)
			{
				index = i;
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Mirror of the forward search. Example: 4 sales, curIndex 1, so it checks 0, then 3, then 2.
	/// </summary>
	bool TryGetPreviousCanBuySale(int curIndex, out int index)
	{
		index = 0;
		var sales = _dataManager.GetBaseHolidaySale();
		for (int i = curIndex - 1; i >= 0; i--)
		{
			if (_dataManager.GetHolidaySaleIsBuy(sales[i]) == false)
			{
				index = i;
				return true;
			}
		}

		for (int i = sales.Count - 1; i > curIndex; i--)
		{
			if (_dataManager.GetHolidaySaleIsBuy(sales[i]) == false)
			{
				index = i;
				return true;
			}
		}

		return false;
	}

	void CloseWindow(bool buySuccess)
	{
		mOnCloseWindow?.Invoke();
		UnityEngine.Object.Destroy(gameObject);
	}
}
