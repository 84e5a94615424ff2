/*
 * A selectable button that shows one of two objects for its selected and unselected states, and
 * fires the base click handling only when it becomes selected. Once started, a click can select it
 * but never deselect it, so turning it off needs a direct Set(false) call.
 */
using UnityEngine;

namespace BrireRel
{
    /// <summary>
    /// 切换型按钮
    /// </summary>
	public class SelectButton : ButtonViewBase
	{
        /// <summary>
        /// 该按钮是否能选中
        /// </summary>
        [SerializeField]
		[HideInInspector]
		protected bool StartsActive;

        /// <summary>
        /// 选中表现
        /// </summary>
        [SerializeField]
		[HideInInspector]
		protected GameObject mSelected;

        /// <summary>
        /// 不选中表现
        /// </summary>
        [SerializeField]
		[HideInInspector]
		protected GameObject mNotSelected;

        /// <summary>
        /// 当前状态
        /// </summary>
        protected bool mIsSelected;

        /// <summary>
        /// 启动标志
        /// </summary>
        protected bool mStarted;

        /// <summary>
        /// A second call does nothing because of the guard. The Set call here fires the base click
        /// handling at startup when StartsActive is true.
        /// </summary>
        protected void Start()
		{
			if (this.mStarted)
			{
				return;
			}
			this.mIsSelected = !this.StartsActive;
			this.mStarted = true;
			this.Set(this.StartsActive);
		}

		public bool IsStartInActive
		{
			get
			{
				return StartsActive;
			}
		}
        public bool Started
        {
            get
            {
                return this.mStarted;
            }
        }

        /// <summary>
        /// A 3D Collider takes precedence when present, even if a Collider2D is also attached. With
        /// neither attached, the result is false.
        /// </summary>
        public bool isColliderEnabled
		{
			get
			{
				Collider component = base.GetComponent<Collider>();
				if (component != null)
				{
					return component.enabled;
				}
				Collider2D component2 = base.GetComponent<Collider2D>();
				return component2 != null && component2.enabled;
			}
		}

		public bool IsSelected
		{
			get
			{
				return this.GetIsSelected();
			}
			set
			{
				this.SetIsSelected(value);
			}
		}

		protected virtual bool GetIsSelected()
		{
			if (!this.mStarted)
			{
				return this.StartsActive;
			}
			return this.mIsSelected;
		}

		protected virtual void SetIsSelected(bool value)
		{
			if (!this.mStarted)
			{
				this.StartsActive = value;
				return;
			}
			// Once started, requests to deselect are ignored; mStarted is always true at this
			// point.
			if (!value && this.mStarted)
			{
				return;
			}
			this.Set(value);
		}

		public virtual void Set(bool select)
		{
			this.mIsSelected = select;
			BrireRel.UIViewEx.SetActiveEx(this.mSelected, this.mIsSelected);
			BrireRel.UIViewEx.SetActiveEx(this.mNotSelected, !this.mIsSelected);
            if (mIsSelected)
            {
                base.DoClickHandler();
            }
		}

		protected override void DoClickHandler()
		{
			// Clicks are ignored when the component or its collider is disabled, or when
			// UICamera.currentTouchID is -2.
			if (!this.enabled || !this.isColliderEnabled || UICamera.currentTouchID == -2)
			{
				return;
			}
			this.IsSelected = !this.IsSelected;
		}
	}
}
