/*
 * Base for watch-ad buttons. A click offers either an ad or a voucher. The ad path freezes
 * buttons, shows a spinner for the configured wait and then plays the ad. Subclasses receive
 * analytics steps through FlurryWatchAd: step 0 at start and step 1 on success.
 */
using System.Collections;
using UnityEngine;

public abstract class WatchADBthBase : MonoBehaviour
{
	public GameObject GobjGetit;

	public GameObject GobjFree;

	public GameObject GobjGOT;

	public GameObject GobjADICON;

	protected abstract void FlurryWatchAd(int step, bool ifAdCoin);

	public void ClickWatchADBth()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(delegate
		{
			// Stopping first ensures that only one WatchAD coroutine runs even after repeated
			// clicks.
			StopCoroutine("WatchAD");
			StartCoroutine("WatchAD");
		}, delegate
		{
			WatchADSuccess(isUseJuan: true);
		});
	}

	private IEnumerator WatchAD()
	{
		MyButton.isFreeze = true;
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
		yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
		JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
		MyButton.isFreeze = false;
		SDKADTotalManager.sharedInstance.ShowAd(delegate
		{
			WatchADSuccess(isUseJuan: false);
		}, null, ADWeiZhi.EasyRebirth, 0, OnStartPlayAd);
	}

	public virtual void WatchADSuccess(bool isUseJuan)
	{
		// The voucher path reports step 0 and step 1 together with ifAdCoin true. The ad path
		// reports step 0 from OnStartPlayAd and step 1 with false.
		if (isUseJuan)
		{
			FlurryWatchAd(0, ifAdCoin: true);
		}
		FlurryWatchAd(1, isUseJuan);
	}

	private void OnStartPlayAd()
	{
		FlurryWatchAd(0, ifAdCoin: false);
	}

	public void RefreshGetItBth(bool CanGet)
	{
		// The get and free objects are shown together, and the got object is shown only when the
		// reward cannot be collected.
		GobjGetit.SetActive(CanGet);
		GobjGOT.SetActive(!CanGet);
		GobjFree.SetActive(CanGet);
	}
}
