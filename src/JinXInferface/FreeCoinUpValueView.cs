/*
 * Writes an item count and its free-coin increase into two serialized labels in one call.
 */
using BrireRel;
using UnityEngine;

namespace JinXInferface
{
	public class FreeCoinUpValueView : ViewBase
	{
		public void SetValue(int count, int up)
		{
			this.ItemCount.SetTextEx(count);
			this.FreeCoinUp.SetTextEx(up);
		}

		[SerializeField]
		private UILabel ItemCount;

		[SerializeField]
		private UILabel FreeCoinUp;
	}
}
