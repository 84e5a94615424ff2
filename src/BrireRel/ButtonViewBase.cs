/*
 * Turns press, click and double-click events into runs of the m_DoClickHandler list, and the
 * trigger field picks which event fires them. A freeze flag silences every path while
 * m_CanFreezeClick is true; the flag can be set on one button or on all buttons at once through
 * AllFreezeClick. In OnPress mode a coroutine repeats the handlers at a set interval while the
 * button is held and stops on release. OnAwake finds the collider and throws if there is none, and
 * CheckBoxCollider can resize a BoxCollider on awake or on enable.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
namespace BrireRel
{
    /// <summary>
    /// 按钮ViewBase
    /// 点击事件，长按事件，双击事件
    /// </summary>
    [AddComponentMenu("BrireRel/Button View", 10)]
    public class ButtonViewBase : ViewBase
    {
        [DoNotObfuscateNGUI]
        private enum CheckTriggerType
        {
            /// <summary>
            /// 无事件
            /// </summary>
            None,
            /// <summary>
            /// 在OnEnable之后
            /// </summary>
            OnEnable,
            /// <summary>
            /// 在OnAwake之后
            /// </summary>
            OnAwake
        }

        [DoNotObfuscateNGUI]
        public enum Trigger
        {
            //点击一次执行
            [Tooltip("点击一次执行")]
            OnClick,
            //长按循环执行
            [Tooltip("长按循环执行")]
            OnPress,
            //双击执行
            [Tooltip("双击执行")]
            OnDoubleClick,
            //松开执行
            [Tooltip("在长按时松开执行")]
            OnRelease
        };


        /// <summary>
        /// When false, the freeze flag can never be set, and isFreezeClick reports false even while
        /// AllFreezeClick is on.
        /// </summary>
        [Tooltip("是否可以锁定按钮")]
        [HideInInspector]
        [SerializeField]
        protected bool m_CanFreezeClick = true;

        /// <summary>
        /// Static, so setting it freezes every button whose m_CanFreezeClick is true.
        /// </summary>
        public static bool AllFreezeClick = false;

        private bool mFreezeClick = false;

        public bool isFreezeClick
        {
            set
            {
                // Setting true on a button that cannot freeze stores false, so the freeze is not
                // held in reserve for later.
                mFreezeClick = m_CanFreezeClick && value;
            }
            get
            {
                if (!m_CanFreezeClick)
                {
                    return false;
                }
                return mFreezeClick || AllFreezeClick;
            }
        }

        [Tooltip("按钮对应的Collider")]
        [HideInInspector]
        [SerializeField]
        protected Collider m_collider = null;

        [Tooltip("按钮事件集合")]
        [HideInInspector]
        public List<EventDelegate> m_DoClickHandler = new List<EventDelegate>();

        [Tooltip("按钮点击执行事件的类型")]
        [HideInInspector]
        public Trigger trigger = Trigger.OnClick;

        [Tooltip("长按类型，选择true，每次执行在计时前。选择false，每次执行在计时后")]
        [HideInInspector]
        [SerializeField]
        protected bool onPressInvokeOnStart = true;

        [Tooltip("长按类型，每次执行的时间间隔")]
        [HideInInspector]
        [SerializeField]
        protected float onPressInvokeInterval = 1.0f;

        public float OnPressInvokeInterval
        {
            get
            {
                return onPressInvokeInterval;
            }
        }

        [Tooltip("长按类型，使用真实时间")]
        [HideInInspector]
        [SerializeField]
        protected bool onPressUseRealTime = false;

        /// <summary>
        /// Picks whether CheckBoxCollider runs after awake, after enable, or never; None leaves the
        /// collider size alone.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private CheckTriggerType CheckTriggerSizeOnEnable;

        public Collider ButtonCollider
        {
            get
            {
                return this.m_collider;
            }
        }

        protected override void OnAwake()
        {
            if (m_collider == null)
            {
                // Falls back to a Collider component on the same GameObject.
                m_collider = null == this.m_collider ? (this.GetComponent<Collider>()) : this.m_collider;
            }
            if (null == m_collider)
            {
                // A button with no collider stops here at awake instead of continuing without one.
                throw new System.Exception("按钮没有挂Box Collider");
            }
            if (CheckTriggerSizeOnEnable == CheckTriggerType.OnAwake)
            {
                CheckBoxCollider();
            }
        }

        protected override void OnEnable()
        {
            // The base enable runs first, then the optional collider check.
            base.OnEnable();
            if (CheckTriggerSizeOnEnable == CheckTriggerType.OnEnable)
            {
                CheckBoxCollider();
            }
        }

        protected virtual void OnClick()
        {
            // A frozen button ignores the click; otherwise the handlers run only if the component
            // is enabled and the trigger is OnClick.
            if (isFreezeClick)
            {
                return;
            }
            if (enabled && trigger == Trigger.OnClick)
            {
                DoClickHandler();
            }
        }

        protected virtual void OnDoubleClick()
        {
            if (isFreezeClick)
            {
                return;
            }
            if (enabled && trigger == Trigger.OnDoubleClick)
            {
                DoClickHandler();
            }
        }

        protected virtual void OnPress(bool isPressed)
        {
            // While frozen, a release still stops a running repeat, so a hold that began before
            // the freeze does not keep firing; a new press starts nothing.
            if (isFreezeClick)
            {
                if (!isPressed)
                {
                    this.StopCoroutine("DelayInvokeHandler");
                }
                return;
            }
            if (enabled)
            {
                if (trigger == Trigger.OnPress)
                {
                    // The coroutine is started and stopped by the same string name, which is what
                    // lets StopCoroutine with a string find it.
                    const string methodName = "DelayInvokeHandler";
                    if (isPressed)
                    {
                        this.StartCoroutine(methodName);
                    }
                    else
                    {
                        this.StopCoroutine(methodName);
                    }
                }
                else if (trigger == Trigger.OnRelease && !isPressed)
                {
                    // OnRelease mode fires once when the press ends.
                    DoClickHandler();
                }
            }
        }

        protected virtual void DoClickHandler()
        {
            EventDelegate.Execute(m_DoClickHandler);
        }

        /// <summary>
        /// Loops until stopped. With onPressInvokeOnStart true and an interval of 1, the handlers
        /// run at 0, 1 and 2 seconds of holding; with false they run at 1, 2 and 3, so a hold
        /// shorter than the interval fires nothing.
        /// </summary>
        private IEnumerator DelayInvokeHandler()
        {
            while (true)
            {
                if (onPressInvokeOnStart)
                {
                    this.DoClickHandler();
                }
                if (onPressUseRealTime)
                {
                    // Realtime waits ignore Time.timeScale, so the repeat goes on even with a time
                    // scale of 0.
                    yield return new WaitForSecondsRealtime(onPressInvokeInterval);
                }
                else
                {
                    yield return new WaitForSeconds(onPressInvokeInterval);
                }
                if (!onPressInvokeOnStart)
                {
                    this.DoClickHandler();
                }
            }
        }

        /// <summary>
        /// Runs the handlers directly, whatever the trigger mode or enabled state, but still
        /// honours the freeze.
        /// </summary>
        public void EnforceClickHandler()
        {
            if (isFreezeClick)
            {
                return;
            }
            DoClickHandler();
        }

        public void CheckBoxCollider()
        {
            // Only a BoxCollider is resized; any other collider type is left unchanged.
            var collider = this.m_collider as BoxCollider;
            if (collider != null)
            {
                // The result, indexed by Vec3Type, gives a size and a position; only x and y are
                // used, and z is set to 0 on both.
                var value = NGUIMathTool.S_GetTraChildsWidgetCenterLocalPos(this.transform);
                collider.size = new Vector3(value[Vec3Type.Size].x, value[Vec3Type.Size].y, 0f);
                collider.center = new Vector3(value[Vec3Type.Position].x, value[Vec3Type.Position].y, 0f);
            }
        }
    }
}
