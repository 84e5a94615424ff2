/*
 * Setter-only view for the home free-coin button: each method pushes a value to serialized widgets
 * and the view keeps no state, so callers own every displayed value.
 */
using BrireRel;
using UnityEngine;

namespace JinXInferface
{
	public class FreeCoinHomeButtonView : ViewBase
	{
		public void SetGuideState(bool state)
		{
			// Exactly one of the normal and guide buttons ends up active after this call.
			this.gobjNormalBtn.SetActiveEx(!state);
			this.gobjGuideBtn.SetActiveEx(state);
		}

		public void SetFreeCoinButtonLab(string text)
		{
			this.labButton.SetTextEx(text);
		}

		public void ShowGobjCiShu(bool show)
		{
			this.gobjCiShu.SetActiveEx(show);
		}

		public void SetFreeCoinShengYuTimes(int times)
		{
			// Like the background colour below, the remaining count is written to both the normal
			// and the guide copies, so either button shows the same figures.
			this.labShengYuTimes.SetTextEx(times);
			this.labGuideShengYuTimes.SetTextEx(times);
		}

		public void SetShengYuTimesBgColor(Color32 color)
		{
			this.sprShengYuTimesBg.SetColorEx(color, false);
			this.sprGuideShengYuTimesBg.SetColorEx(color, false);
		}

		[SerializeField]
		private GameObject gobjNormalBtn;

		[SerializeField]
		private GameObject gobjGuideBtn;

		[SerializeField]
		private UILabel labButton;

		[SerializeField]
		private GameObject gobjCiShu;

		[SerializeField]
		private UILabel labShengYuTimes;

		[SerializeField]
		private UILabel labGuideShengYuTimes;

		[SerializeField]
		private UISprite sprShengYuTimesBg;

		[SerializeField]
		private UISprite sprGuideShengYuTimesBg;
	}
}
