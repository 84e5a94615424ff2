/*
 * Setter-only view for the free-coin reward window. Callers push reward counts, countdown text,
 * skip cost and buff texts into serialized labels, and switch buttons, guide markers and panels on
 * or off. The view keeps no state and makes no decisions, so which combination of buttons is
 * visible is up to the caller.
 */
using BrireRel;
using UnityEngine;

namespace JinXInferface
{
	public class FreeCoinWindowView : ViewBase
	{
		public void SetSingleRewardCount(int count)
		{
			// Each reward count goes to a main label and to its low counterpart with the same
			// value, so the two labels stay in step.
			this.SingleRewardCount.SetTextEx(count);
			this.lowSingleRewardCount.SetTextEx(count);
		}

		public void SetAdRewardCount(int count)
		{
			this.AdRewardCount.SetTextEx(count);
			this.lowAdRewardCount.SetTextEx(count);
		}

		public void SetNotAdRewardCount(int count)
		{
			this.NotAdRewardCount.SetTextEx(count);
			this.lowNotAdRewardCount.SetTextEx(count);
		}

		public void SetFreeCoinUpCount(int count)
		{
			// Puts a plus sign before the count, so 25 becomes the text +25.
			this.FreeCoinUp.SetTextEx(string.Format("+{0}", count));
		}

		public void SetFreeCoinUpScale(Vector3 pos)
		{
			// The vector is used as the label's local scale, not as a position.
			this.FreeCoinUp.transform.localScale = pos;
		}

		public void EnableWeaponCoinsAnimator(bool enable)
		{
			// Toggles the Animation component itself through SetEnabledEx, not its GameObject.
			this.WeaponCoinsAnimator.SetEnabledEx(enable);
		}

		public void ShowGobjDaoJiShi(bool show)
		{
			this.gobjDaoJiShi.SetActiveEx(show);
		}

		public void SetLabDaoJiShi(string text)
		{
			// Takes countdown text that the caller has already formatted.
			this.labDaoJiShi.SetTextEx(text);
		}

		public void ShowGobjTomorrow(bool show)
		{
			this.GobjTomorrow.SetActiveEx(show);
		}

		public void ShowGobjGuideGetbotton(bool show)
		{
			this.gobjGuideGetbotton.SetActiveEx(show);
		}

		public void ShowGobjGuideGetbottonQuanQuan(bool show)
		{
			this.gobjGuideGetbottonQuanQuan.SetActiveEx(show);
		}

		public void ShowGobjGetButton(bool show)
		{
			// gobjGetButtons, gobjNoAdGetButton and gobjNormalGetButton are separate objects;
			// showing one does not hide the others.
			this.gobjGetButtons.SetActiveEx(show);
		}

		public void ShowGobjNoAdGetButton(bool show)
		{
			this.gobjNoAdGetButton.SetActiveEx(show);
		}

		public void ShowGobjNormalGetButton(bool show)
		{
			this.gobjNormalGetButton.SetActiveEx(show);
		}

		public void SetSkipCost(string cost)
		{
			// The skip cost arrives as a string, so formatting stays with the caller.
			this.SkipCost.SetTextEx(cost);
		}

		public void ShowGobjCloseBtn(bool show)
		{
			this.gobjCloseBtn.SetActiveEx(show);
		}

		public void ShowGobjBuyRichButton(bool show)
		{
			this.gobjBuyRichButton.SetActiveEx(show);
		}

		public void ShowGobjBuyNotAd(bool show)
		{
			this.gobjBuyNotAd.SetActiveEx(show);
		}

		public void ShowGobjAddFreeCoinBuff(bool show)
		{
			this.gobjAddFreeCoinBuff.SetActiveEx(show);
		}

		public void SetAddFreeCoinBuff(string text)
		{
			this.labAddFreeCoinBuff.SetTextEx(text);
		}

		public void SetBuffFreeCoinUp(string text)
		{
			this.labBuffFreeCoinUp.SetTextEx(text);
		}

		/// <summary>
		/// Every field is assigned in the inspector; none is set in code.
		/// </summary>
		[SerializeField]
		private UILabel SingleRewardCount;

		[SerializeField]
		private UILabel lowSingleRewardCount;

		[SerializeField]
		private UILabel AdRewardCount;

		[SerializeField]
		private UILabel lowAdRewardCount;

		[SerializeField]
		private UILabel NotAdRewardCount;

		[SerializeField]
		private UILabel lowNotAdRewardCount;

		[SerializeField]
		private Animation WeaponCoinsAnimator;

		[SerializeField]
		private UILabel FreeCoinUp;

		[SerializeField]
		private GameObject gobjDaoJiShi;

		[SerializeField]
		private UILabel labDaoJiShi;

		[SerializeField]
		private GameObject GobjTomorrow;

		[SerializeField]
		private GameObject gobjGuideGetbotton;

		[SerializeField]
		private GameObject gobjGuideGetbottonQuanQuan;

		[SerializeField]
		private GameObject gobjGetButtons;

		[SerializeField]
		private GameObject gobjNoAdGetButton;

		[SerializeField]
		private GameObject gobjNormalGetButton;

		[SerializeField]
		private UILabel SkipCost;

		[SerializeField]
		private GameObject gobjCloseBtn;

		[SerializeField]
		private GameObject gobjBuyRichButton;

		[SerializeField]
		private GameObject gobjAddFreeCoinBuff;

		[SerializeField]
		private UILabel labAddFreeCoinBuff;

		[SerializeField]
		private UILabel labBuffFreeCoinUp;

		[SerializeField]
		private GameObject gobjBuyNotAd;
	}
}
