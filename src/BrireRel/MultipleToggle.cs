/*
 * A select-all toggle over a set of UIToggle children. Clicking it flips its own state and pushes
 * that state to every child. Start hooks each child's onChange to CheckIsAllSelect, which turns
 * this toggle on only when all children are on. That callback passes isClick false, so the state
 * is not pushed back down to the children.
 */
using UnityEngine;

namespace BrireRel
{
    public class MultipleToggle : ButtonViewBase
    {
        public bool StartsActive;

        [SerializeField]
        protected GameObject mSelected;
        protected bool mIsSelected;
        protected bool mStarted;
        public UIToggle[] mSelectButtons;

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

        /// <summary>
        /// Before Start runs, reads and writes go to StartsActive, so the starting state can be
        /// changed early. After Start they go through Set.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                if (!this.mStarted)
                {
                    return this.StartsActive;
                }
                return this.mIsSelected;
            }
            set
            {
                if (!this.mStarted)
                {
                    this.StartsActive = value;
                    return;
                }
                this.Set(value, true);
            }
        }

        /// <summary>
        /// The mStarted guard ensures the onChange handlers are added only once.
        /// </summary>
        protected void Start()
        {
            if (this.mStarted)
            {
                return;
            }
            this.mIsSelected = !this.StartsActive;
            this.mStarted = true;
            this.Set(this.StartsActive, true);
            // CheckIsAllSelect is bound by its name string, so renaming that method breaks this
            // hookup.
            for (int i = 0, iMax = mSelectButtons.Length; i < iMax; i++)
            {
                mSelectButtons[i].onChange.Add(new EventDelegate(
                    this, "CheckIsAllSelect")
                );
            }
        }

        public virtual void Set(bool select, bool isClick = true)
        {
            this.mIsSelected = select;
            BrireRel.UIViewEx.SetActiveEx(this.mSelected, this.mIsSelected);

            if (isClick)
            {
                for (int i = 0, iMax = mSelectButtons.Length; i < iMax; i++)
                {
                    mSelectButtons[i].Set(select, false);
                }
            }
        }

        //因为设置状态在click-->UIToggle里面，所以要用onChange
        public void CheckIsAllSelect()
        {
            bool isAllSelect = true;
            // An empty child array leaves isAllSelect true, so the toggle shows as selected.
            for (int i = 0, imax = mSelectButtons.Length; i < imax; i++)
            {
                if (!mSelectButtons[i].value)
                {
                    isAllSelect = false;
                    break;
                }
            }

            Set(isAllSelect, false);
        }

        protected override void DoClickHandler()
        {
            this.IsSelected = !this.IsSelected;
            base.DoClickHandler();
        }
    }
}
