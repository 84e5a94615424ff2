/*
 * Displays a score label that plays fly and move animations and hands their end events to
 * callbacks supplied by the view model. Text arrives through SetGetScore, the animation clips are
 * named "FenShuFly" and "FenShuMove", and hiding kills any running tween sequence, resets the
 * scale and then runs a completion action if one is set.
 */
using System;
using DG.Tweening;
using UnityEngine;

    public class KillMonsterScoreView : BrireRel.ViewBase 
    {
        [SerializeField]
        UILabel LabGetScore;
        [SerializeField]
        BrireRel.AnimationEventControl mAnimationEventControl;
        [SerializeField]
        protected Animation CurFenshuAnimation;

        Vector3 StartScale = Vector3.one;


        private Sequence hotSeque;

        Action TweenCompleteDo;

        public void SetGetScore(string ScroeValue)
        {
            BrireRel.UIViewEx.SetTextEx(LabGetScore, ScroeValue);
        }

        public override void DoHide()
        {
            base.DoHide();
            stopEffect();
            // Resets to Vector3.one so the next show starts from unit scale even if hiding
            // interrupted a scale animation.
            RevertScale();
            if (TweenCompleteDo != null)
                TweenCompleteDo();            
        }

        void RevertScale()
        {
            transform.localScale = StartScale;
        }

        void stopEffect()
        {
            if (hotSeque != null)
            {
                // Kill stops the sequence; clearing the field stops the next hide from calling
                // Kill on it a second time.
                hotSeque.Kill();
                hotSeque = null;
            }
        }

        public void SetLastFramAnimaitonEvent(Action FinishCallBack)
        {
            mAnimationEventControl.IniteAnimaitonEvent(FinishCallBack, "FenShuFly");
        }

        public void SetLastFramAnimaitonFenShuMoveEvent(Action FinishCallBack)
        {
            mAnimationEventControl.IniteAnimaitonEvent(FinishCallBack, "FenShuMove");
        }

        public void PlayFenShuFly()
        {
            CurFenshuAnimation.Play("FenShuFly");
        }

        public Animation GetCurFenshuAnimation()
        {
            return CurFenshuAnimation;
        }

    }
