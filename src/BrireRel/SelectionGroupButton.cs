/*
 * Makes buttons that share a nonzero Group act as radio buttons, so selecting one deselects the
 * others in that group. Buttons without a Parent join the static list while enabled and search
 * that list; buttons with a Parent search only Parent.buttons.
 */
using System;
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 子选中元素的行为
    /// 如果Group不为0，切换元素的时候，关掉同组元素的状态
    /// </summary>
    public class SelectionGroupButton : SelectButton
	{

        //static
        public static BetterList<SelectionGroupButton> list = new BetterList<SelectionGroupButton>();
        [HideInInspector]
		public int Group;
        //父节点
        [HideInInspector]
        public SelectionGroup Parent;

		//重写OnEnable方法
        protected override void OnEnable()
		{
			base.OnEnable();
			// Only parentless buttons join the static list, so buttons under a SelectionGroup
			// never see or affect them.
			if (Parent == null)
			{
                list.Add(this);
			}
		}

		protected void OnDisable()
		{
			list.Remove(this);
		}


        /// <summary>
        /// 切换选中状态
        /// </summary>
        /// <param name="select"></param>
		public override void Set(bool select)
		{
			base.Set(select);
			if (Group != 0)
			{
				if (select)
				{
					Log("Parent=="+ (Parent == null));
                    //如果父节点为空
					if (Parent == null)
					{
						int num = 0;
						int size = list.size;
						while (num < size)
						{
							SelectionGroupButton selectionGroupButton = list.buffer[num];
							if (selectionGroupButton != this && selectionGroupButton.Group == Group)
							{
								selectionGroupButton.Set(false);
							}
							// If Set(false) changed the list size, the scan restarts from 0 with
							// the new size instead of reading a stale range.
							if (list.size != size)
							{
								size = list.size;
								num = 0;
							}
							else
							{
								num++;
							}
						}
                        return;
					}
                    //父节点不为空
                    Log("Parent.buttons.Count==" + Parent.buttons.Count);
                    // Walks backwards so that RemoveAt does not skip the next element; the null
                    // test also catches destroyed Unity objects.
                    for (int idx = Parent.buttons.Count - 1; idx >= 0; idx--)
					{
                        SelectionGroupButton bb = Parent.buttons[idx];
                        if (bb == null)
						{
							Parent.buttons.RemoveAt(idx);
						}
						else
						{
                            Log("cb.name=="+bb.name);
                            if (bb != this && bb.Group == Group)
							{
                                bb.Set(false);
							}
						}
					}
                    return;
				}
			}
		}
	}
}
