/*
 * On payment success, it activates the parent's child at index 3 and deactivates this object.
 */
using UnityEngine;

public class JinxMarketNoAds : MonoBehaviour
{
	public void BuyNoAds()
	{
	}

	public void PaySuccess(string payType = "")
	{
		base.transform.parent.GetChild(3).gameObject.SetActive(true);
		base.gameObject.SetActive(false);
	}

	public void PayFail(string payType = "")
	{
	}
}
