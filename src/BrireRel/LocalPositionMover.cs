/*
 * Slides a target transform between a resting local position (mViewVector3) and a moved-out
 * position (mVectorMove) with DOTween tweens, and swaps which of two buttons is shown. MoveOut and
 * MoveBack set IsMoved. Before Start runs, that only stores the wanted state, which Start then
 * applies. Each tween freezes both buttons and runs the update handlers while it plays. When it
 * completes, it runs the complete handlers, unfreezes the buttons and shows the back button only
 * while moved.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace BrireRel
{
    public class LocalPositionMover : MonoBehaviour
    {
        /// <summary>
        /// Selects which local axes StartTween animates; Horizontal and Vertical leave the other
        /// axes unchanged.
        /// </summary>
        public enum Movement
        {
            Horizontal,
            Vertical,
            Unrestricted
        }

        [SerializeField]
        private Transform mTarget;
        public ButtonViewBase mMoveOutButton;
        public ButtonViewBase mMoveBackButton;
        [SerializeField]
        private Movement mMovement;
        /// <summary>
        /// Absolute local target of a move out, not an offset; Horizontal reads only its x and
        /// Vertical only its y.
        /// </summary>
        [SerializeField]
        private Vector3 mVectorMove;
        [SerializeField]
        private float mMoveTime;
        [SerializeField]
        private bool MoveOutOnActive = false;
        private bool mStarted;
        [SerializeField]
        private bool OpenDebug = false;
        /// <summary>
        /// Resting local position; once started, the target counts as moved whenever its local
        /// position differs from this.
        /// </summary>
        [SerializeField]
        private Vector3 mViewVector3;
        public List<EventDelegate> OnUpdateHandler = new List<EventDelegate>();
        public List<EventDelegate> OnCompleteHandler = new List<EventDelegate>();

        protected bool IsMoved
        {
            get
            {
                return GetIsMoved();
            }
            set
            {
                Log("Set IsMoved===" + value);
                SetIsMoved(value);
            }
        }

        /// <summary>
        /// Before Start the stored flag is the answer; afterwards the state is read from the
        /// transform, so mid-tween it reports moved.
        /// </summary>
        protected virtual bool GetIsMoved()
        {
            return mStarted ? mTarget.localPosition != mViewVector3 : MoveOutOnActive;
        }

        protected virtual void SetIsMoved(bool value)
        {
            if (mStarted)
            {
                StartTween(value);
            }
            else
            {
                MoveOutOnActive = value;
            }
        }

        private void Start()
        {
            // Applies the initial state once; mStarted is set before the assignment so SetIsMoved
            // tweens instead of only storing the flag.
            if (mStarted) return;
            mStarted = true;
            IsMoved = MoveOutOnActive;
        }

        private void StartTween(bool isMoveOut)
        {
            Log("isMoveOut===" + isMoveOut);
            Log("IsMoved===" + IsMoved);
            mMoveOutButton.isFreezeClick = true;
            mMoveBackButton.isFreezeClick = true;
            // Already in the requested state: no tween, but OnComplete still runs so the buttons
            // are unfrozen and their visibility refreshed.
            if (isMoveOut == IsMoved)
            {
                OnComplete();
                return;
            }
            switch (mMovement)
            {
                case Movement.Horizontal:
                    // Example: with mVectorMove.x 300 and mViewVector3.x 0, moving out tweens x
                    // from 0 to 300 over mMoveTime seconds.
                    mTarget.DOLocalMoveX(isMoveOut?mVectorMove.x: mViewVector3.x, mMoveTime).OnUpdate(OnUpdate).OnComplete(OnComplete);
                    break;
                case Movement.Vertical:
                    mTarget.DOLocalMoveY(isMoveOut ? mVectorMove.y : mViewVector3.y, mMoveTime).OnUpdate(OnUpdate).OnComplete(OnComplete);
                    break;
                case Movement.Unrestricted:
                    mTarget.DOLocalMove(isMoveOut ? mVectorMove : mViewVector3, mMoveTime).OnUpdate(OnUpdate).OnComplete(OnComplete);
                    break;
            }
        }

        private void OnComplete()
        {
            // Complete handlers run before the buttons are unfrozen and swapped.
            EventDelegate.Execute(OnCompleteHandler);
            mMoveOutButton.isFreezeClick = false;
            mMoveBackButton.isFreezeClick = false;
            mMoveBackButton.SetActiveEx(IsMoved);
            mMoveOutButton.SetActiveEx(!IsMoved);
        }

        private void OnUpdate()
        {
            EventDelegate.Execute(OnUpdateHandler);
        }

        public void MoveOut()
        {
            IsMoved = true;
        }

        public void MoveBack()
        {
            IsMoved = false;
        }

        private void Log(object msg)
        {
            // Logs only when OpenDebug is ticked, prefixed with the GameObject name.
            if (OpenDebug == true)
            {
                Debug.Log("===" + name + "===" + msg);
            }
        }
    }
}
