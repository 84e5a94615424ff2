/*
 * Shows which third-party accounts the current user has bound by filling up to four sprite slots
 * in order. A bound Facebook or Google account takes slot 0, the other bound account takes slot 1,
 * and unused slots are hidden. If neither is bound, all four sprites are greyed instead. Each
 * shown slot's button gets the onClickName that matches its account. The other methods hide the
 * whole group or move it vertically.
 */
using UnityEngine;
using BrireRel;

public class SettingDiSanFangButtonManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject GobjDiSanFangChildZijie = null;
	[SerializeField]
	private UISprite SprDiSanFang0 = null;
	[SerializeField]
	private UISprite SprDiSanFang1 = null;
	[SerializeField]
	private UISprite SprDiSanFang2 = null;
	[SerializeField]
	private UISprite SprDiSanFang3 = null;
	
	/// <summary>
	/// Hides the whole button group without touching the individual slots.
	/// </summary>
	public void SetThirdBindBth()
	{
		gameObject.SetActive(false);
	}

	public void RefreshThirdBth()
	{
		JinxUser jinxUser = JinxUser.GetJinxUserByJson(true);

		// Facebook is checked first, so when both accounts are bound Facebook takes slot 0 and
		// Google slot 1.
		if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(global::PlatformName.fb)))
		{
			SprDiSanFang0.color = Color.white;
			SprDiSanFang0.spriteName = "fb";
			SprDiSanFang0.GetComponent<MyButton>().onClickName = "AccountBind_Facebook";
			SprDiSanFang0.gameObject.SetActive(true);

			if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(global::PlatformName.gg)))
			{
				SprDiSanFang1.color = Color.white;
				SprDiSanFang1.spriteName = "googlePlay";
				SprDiSanFang1.GetComponent<MyButton>().onClickName = "AccountBind_Google";
				SprDiSanFang1.gameObject.SetActive(true);
			}
			else
			{
				SprDiSanFang1.gameObject.SetActive(false);
			}
			
			// Only two accounts are checked, so slots 2 and 3 are hidden whenever either account
			// is bound.
			SprDiSanFang2.gameObject.SetActive(false);
			SprDiSanFang3.gameObject.SetActive(false);
		}
		else if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(global::PlatformName.gg)))
		{
			SprDiSanFang0.color = Color.white;
			SprDiSanFang0.spriteName = "googlePlay";
			SprDiSanFang0.GetComponent<MyButton>().onClickName = "AccountBind_Google";
			SprDiSanFang0.gameObject.SetActive(true);

			if (jinxUser.IsBindThirdIdBy(AppConstant.GetThirdChannelNameByPlatformName(global::PlatformName.fb)))
			{
				SprDiSanFang1.color = Color.white;
				SprDiSanFang1.spriteName = "fb";
				SprDiSanFang1.GetComponent<MyButton>().onClickName = "AccountBind_Facebook";
				SprDiSanFang1.gameObject.SetActive(true);
			}
			else
			{
				SprDiSanFang1.gameObject.SetActive(false);
			}
			
			SprDiSanFang2.gameObject.SetActive(false);
			SprDiSanFang3.gameObject.SetActive(false);
		}
		else
		{
			// With no binding, each slot only gets a grey tint of 87/255 per colour channel. Its
			// sprite, button name and active state keep whatever an earlier refresh or the prefab
			// set.
			SprDiSanFang0.color = new Color32(87, 87, 87, 255);
			SprDiSanFang1.color = new Color32(87, 87, 87, 255);
			SprDiSanFang2.color = new Color32(87, 87, 87, 255);
			SprDiSanFang3.color = new Color32(87, 87, 87, 255);
		}
	}

	public void SetPositionY(float positionY)
	{
		transform.SetLocalVector3_Y(positionY);
	}
}
