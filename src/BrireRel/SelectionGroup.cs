using System.Collections.Generic;
using UnityEngine;

namespace BrireRel
{
	/// <summary>
	/// SelectionGroup
	/// </summary>
	public class SelectionGroup : UIGrid
	{
        #region Public Data Members
		//子控件
		public List<SelectionGroupButton> buttons = new List<SelectionGroupButton>();

		#endregion Public Data Members
	}
}
