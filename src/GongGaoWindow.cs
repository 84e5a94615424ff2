/*
 * Runs a carousel of notice banners. Awake loads the read ids from file into GongGaoDataManager
 * and starts UpdateTime. That coroutine rechecks about once per second which banners may still
 * show, nulls expired ones in canShow, publishes the visible and new counts, and closes the window
 * when none remain. ShowGongGao opens the single live instance. RefreshBanner activates only the
 * banner at currentIndex, and TryGetNext/TryGetPrevious step over nulled slots with wrap-around.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GongGaoWindow : WindowManagerBase
{
	[SerializeField] private List<GongGaoConfig> banners;
	[SerializeField] private GameObject ChangeCrow;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the static ShowGongGao does nothing when no window
	/// exists.
	/// </summary>
	private static GongGaoWindow Instance;
	private int currentIndex;
	private bool onChange = false;
	private GongGaoConfig[] canShow;
	private async void Awake()
	{
		Instance = this;
		ShowGobjWindow(false);
		// A separate array, so nulling expired entries leaves the banners list intact for
		// RefreshBanner.
		canShow = banners.ToArray();
		if (FileSystem.Exists(GongGaoDataManager.GongGaoReadIdsFileName))
		{
			string str = await FileSystem.ReadAllTextAsync(GongGaoDataManager.GongGaoReadIdsFileName);
			// The file holds the ids that GongGaoConfig.ShowGongGao joined with commas.
			SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds = new List<string>(str.Split(","));
		}
		else
		{
			SingleTon<GongGaoDataManager>.ShareSingleTon.ReadIds = new List<string>();
		}
		StartCoroutine(nameof(UpdateTime));
	}

	private void OnDestroy()
	{
		Instance = null;
		StopAllCoroutines();
	}

	private long time;
	IEnumerator UpdateTime()
	{
		while (true) {
			// Throttles the scan: if less than one second has passed since the last pass, a frame
			// is yielded first.
			if (DateTime.UtcNow.Ticks - time < TimeSpan.TicksPerSecond)
			{
				yield return null;
			}
			time = DateTime.UtcNow.Ticks;
			
			int count = 0;
			int newCount = 0;
			
			for (int i = 0; i < canShow.Length; i++)
			{
				if (canShow[i] == null)
				{
					continue;
				}

				if (!canShow[i].CanShow())
				{
					// Expiry is permanent for this window, because a nulled slot is never
					// refilled.
					canShow[i] = null;
					continue;
				}

				count++;
				if (canShow[i].IsNew())
				{
					newCount++;
				}
			}

			SingleTon<GongGaoDataManager>.ShareSingleTon.GongGaoCanShowCount.Value = count;
			SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.Value = newCount;
			if (count == 0)
			{
				CloseWindow();
				yield break;
			}
			// The navigation object is shown only when more than one banner is visible.
			ChangeCrow.SetActive(count>1);

			// If the shown banner has expired, jumps to the first one still visible and
			// redisplays.
			if (canShow[currentIndex] == null)
			{
				for (int i = 0; i < canShow.Length; i++)
				{
					if (canShow[i] != null && canShow[i].CanShow())
					{
						currentIndex = i;
						break;
					}
				}
				RefreshBanner();
			}
		}
	}
	
	public static void ShowGongGao(Action onCloseWindow)
	{
		Instance?.ShowWindow(onCloseWindow);
	}


	private void ShowWindow(Action onCloseWindow)
	{
		mOnCloseWindow = onCloseWindow;
		ShowGobjWindow(true);
		SetBackBtn2CloseWindow();
		RefreshBanner();
	}

	private void ClickNext()
	{
		if (onChange)
		{
			return;
		}

		if (!TryGetNext(currentIndex, out var next))
		{
			return;
		}

		currentIndex = next;
		RefreshBanner();
	}

	
	private void ClickPrevious()
	{
		if (onChange)
		{
			return;
		}
		if (!TryGetPrevious(currentIndex, out var next))
		{
			return;
		}
		currentIndex = next;
		RefreshBanner();
	}

	private void RefreshBanner()
	{
		for (int i = 0; i < banners.Count; i++)
		{
			banners[i].ShowGongGao(i == currentIndex);
		}
		
		int newCount = 0;
		for (int i = 0; i < banners.Count; i++)
		{
			// Counts over the full banners list rather than canShow, so each banner's own CanShow
			// decides.
			if (banners[i].CanShow() && banners[i].IsNew())
			{
				newCount++;
			}
		}
		SingleTon<GongGaoDataManager>.ShareSingleTon.NewGongGaoCount.Value = newCount;
	}

	private bool TryGetNext(int curIndex, out int index)
	{
		index = 0;
		// Searches forward, then wraps to the start: with [A, null, C] and index 2 the result is
		// 0. Returns false when no other slot is non-null.
		for (int i = curIndex + 1; i < canShow.Length; i++)
		{
			if (canShow[i] == null)
			{
				continue;
			}
			else
			{
				index = i;
				return true;
			}
		}
		for (int i = 0; i < curIndex; i++)
		{
			if (canShow[i] == null)
			{
				continue;
			}
			else
			{
				index = i;
				return true;
			}
		}
		return false;
	}
	
	private bool TryGetPrevious(int curIndex, out int index)
	{
		index = 0;
		// Mirrors TryGetNext by searching backward and then wrapping from the end: with [A, null,
		// C] and index 0 the result is 2.
		for (int i = curIndex - 1; i >= 0; i--)
		{
			if (canShow[i] == null)
			{
				continue;
			}
			else
			{
				index = i;
				return true;
			}
		}
		for (int i = canShow.Length - 1; i > curIndex; i--)
		{
			if (canShow[i] == null)
			{
				continue;
			}
			else
			{
				index = i;
				return true;
			}
		}
		return false;
	}
}
