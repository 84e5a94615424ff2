/*
 * Drives two scale-based fill bars for one pool and holds the pool's JianZhuPinJie. Each bar's
 * height is the local scale's z value, and x and y are kept. The "get production" bar can change
 * instantly or through a one-second linear tween, and so can the capacity bar. OnDestroy kills any
 * live tween so none keeps running on a destroyed object.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;


public class GongChangChiZiItemView : ViewBase
    {
        [SerializeField] private Transform _tranGetChanLiang;

        [SerializeField] private Transform _tranRongLiang;

        [SerializeField] private JianZhuPinJie CurPinJie;

        private DG.Tweening.Tweener ChanLiangTween;

        private DG.Tweening.Tweener RongLiangTween;

        private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

        /// <summary>
        /// Kill(false) stops the tweens without jumping them to their end values.
        /// </summary>
        private void OnDestroy()
        {
            if (ChanLiangTween != null)
            {
                ChanLiangTween?.Kill(false);
                ChanLiangTween = null;
            }

            if (RongLiangTween != null)
            {
                RongLiangTween.Kill(false);
                RongLiangTween = null;
            }
        }
        
        

        public void SetGetChanLiangbyTween(float Heigh)
        {
            if (ChanLiangTween != null)
            {
                // Kill(true) completes the running tween first, so OldScal below reads its end
                // value. If z was tweening from 0.2 to 0.8 and was interrupted at 0.5, the new
                // tween starts from 0.8.
                ChanLiangTween.Kill(true);
                ChanLiangTween = null;
            }

            var OldScal = _tranGetChanLiang.localScale;

            ChanLiangTween = _tranGetChanLiang.DoTweenLocalScale(OldScal,
                new Vector3(OldScal.x, OldScal.y, Heigh), 1,
                Ease.Linear).OnComplete(() =>
            {
                // Clearing the field on completion means the next call finds null and skips the
                // kill.
                ChanLiangTween?.Kill(false);

                ChanLiangTween = null;
            });
        }

        public void SetGetChanLiang(float Heigh)
        {
            var OldScal = _tranGetChanLiang.localScale;

            _tranGetChanLiang.localScale = new Vector3(OldScal.x, OldScal.y, Heigh);
        }

        /// <summary>
        /// With isNeedTween the bar animates from its current scale to Heigh over one second.
        /// Otherwise z is set at once, and a running RongLiangTween is left alone.
        /// </summary>
        public void SetRongLiang(float Heigh, bool isNeedTween)
        {
            if (isNeedTween)
            {
                if (RongLiangTween != null)
                {
                    // Same Kill(true) completion as for the production bar, so the new tween
                    // starts from the previous target.
                    RongLiangTween.Kill(true);
                    RongLiangTween = null;
                }

                var OldScal = _tranRongLiang.localScale;

                RongLiangTween = _tranRongLiang.DoTweenLocalScale(OldScal,
                    new Vector3(OldScal.x, OldScal.y, Heigh), 1,
                    Ease.Linear);
            }
            else
            {
                var OldScal = _tranRongLiang.localScale;

                _tranRongLiang.localScale = new Vector3(OldScal.x, OldScal.y, Heigh);
            }
        }


        public JianZhuPinJie GetCurPinJie()
        {
            return CurPinJie;
        }
    }
